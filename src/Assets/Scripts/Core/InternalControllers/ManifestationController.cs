/*
 * Gives DisplayController's panel showing and hiding through its own lazily made single instance.
 */
namespace Assets.Scripts.Core.InternalControllers
{
    /// <summary>
    /// Shows and hides panels the way DisplayController does.
    /// </summary>
    public class ManifestationController : DisplayController
    {
        private static ManifestationController _manifestationController = null;

        private ManifestationController()
        {
        }

        public static ManifestationController GetManifestationController()
        {
            if (_manifestationController == null)
            {
                // This instance is separate from DisplayController's own, so it keeps its own
                // dictionary of blackout backgrounds.
                _manifestationController = new ManifestationController();
            }

            return _manifestationController;
        }
    }
}
