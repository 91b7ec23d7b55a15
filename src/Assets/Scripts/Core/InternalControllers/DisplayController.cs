using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.InternalControllers
{
    /// <summary>
    /// Shows a panel at once and hides it. With blackout, a background of the given colour
    /// ("Blackout", beside the panel) is shown behind it and hidden with it. Nothing is animated.
    /// </summary>
    public class DisplayController
    {
        private static DisplayController _displayController = null;

        private readonly Dictionary<GameObject, GameObject> _blackouts = new Dictionary<GameObject, GameObject>();

        protected DisplayController()
        {
        }

        public static DisplayController GetDisplayController()
        {
            if (_displayController == null)
            {
                _displayController = new DisplayController();
            }

            return _displayController;
        }

        public void DisplayPanel(bool blackout, Color backgroundColor, GameObject panel)
        {
            if (blackout)
            {
                GameObject background = getBlackout(panel);
                background.GetComponent<Image>().color = backgroundColor;
                background.SetActive(true);
            }

            panel.SetActive(true);
        }

        public void ClosePanel(bool blackout, Color backgroundColor, GameObject panel)
        {
            GameObject background;
            if (_blackouts.TryGetValue(panel, out background) && background != null)
            {
                background.SetActive(false);
            }

            panel.SetActive(false);
        }

        /// <summary>
        /// One background per panel, made on first use under the panel's parent.
        /// </summary>
        private GameObject getBlackout(GameObject panel)
        {
            GameObject background;
            if (_blackouts.TryGetValue(panel, out background) && background != null)
            {
                return background;
            }

            background = new GameObject("Blackout");
            background.transform.parent = panel.transform.parent;
            background.AddComponent<Image>();
            _blackouts[panel] = background;
            return background;
        }
    }
}
