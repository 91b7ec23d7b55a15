using UnityEngine;

namespace Assets.Scripts.Core.InternalControllers
{
    /// <summary>
    /// Moves a panel into view when it has focus, or off screen by W or H toward the side and hides
    /// it when it has not. PanelsManager sets the focus before calling. Nothing is animated.
    /// </summary>
    public class MoveController
    {
        private static MoveController _moveController = null;

        public int W;
        public int H;

        private MoveController()
        {
        }

        public static MoveController GetMoveController()
        {
            if (_moveController == null)
            {
                _moveController = new MoveController();
            }

            return _moveController;
        }

        public void MoveSide(CONSTANTS.SIDE side, GameObject panel)
        {
            RectTransform rectTransform = panel.GetComponent<RectTransform>();
            if (panel.GetComponent<PanelMovingParams>().OnFocus)
            {
                panel.SetActive(true);
                rectTransform.anchoredPosition = Vector2.zero;
            }
            else
            {
                rectTransform.anchoredPosition = offScreen(side);
                panel.SetActive(false);
            }
        }

        private Vector2 offScreen(CONSTANTS.SIDE side)
        {
            switch (side)
            {
                case CONSTANTS.SIDE.LEFT:
                    return new Vector2(-W, 0);
                case CONSTANTS.SIDE.RIGHT:
                    return new Vector2(W, 0);
                case CONSTANTS.SIDE.UP:
                    return new Vector2(0, H);
                default:
                    return new Vector2(0, -H);
            }
        }
    }
}
