/*
 * Opens and closes UI panels that carry PanelMovingParams and an Animation, and handles the Escape
 * key. Show and Close read each panel's AnimationType and hand the panel to DisplayController,
 * ManifestationController or MoveController. OnFocus marks which panels are open. One instance is
 * kept in Singlethon, and at Start it gives the Etalon position to MoveController as W and H.
 * Every frame Update checks for Escape, which closes a focused panel or, on scene 0, may quit.
 */
using UnityEngine;
using Assets.Scripts.Core.InternalControllers;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Interfaces;

namespace Assets.Scripts.Core
{
    public class PanelsManager : MonoBehaviour, IPanelMovingManager
    {
        private static PanelsManager _singlethon = null;

        public static PanelsManager Singlethon
        {
            get
            {
                return _singlethon;
            }

            set
            {
                _singlethon = value;
            }
        }


        public GameObject Etalon;

        public bool EscapeQuite = true;

        // Use this for initialization
        private void Awake()
        {
            if (_singlethon == null)
            {
                _singlethon = this;
            }
            else if (!_singlethon.Equals(this))
            {
                // Removes only this duplicate component, and the first instance stays registered.
                Destroy(this);
            }
        }

        private void Start()
        {
            // Etalon's anchored position is cut to whole units before MoveController gets it as W
            // and H.
            MoveController.GetMoveController().W = (int)Etalon.GetComponent<RectTransform>().anchoredPosition.x;
            MoveController.GetMoveController().H = (int)Etalon.GetComponent<RectTransform>().anchoredPosition.y;
        }

        // Update is called once per frame
        void Update()
        {
            EscapeHandler();
        }

        public GameObject GetPanelOnFocuse()
        {
            // FindObjectsOfType returns active objects in no set order, so if several panels are
            // focused, which one comes back is not fixed. Null means no panel is focused.
            PanelMovingParams[] panels = FindObjectsOfType<PanelMovingParams>();
            foreach (PanelMovingParams panel in panels)
            {
                if (panel.OnFocus)
                {
                    return panel.gameObject;
                }
            }

            return null;
        }

        public void EscapeHandler()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                PanelMovingParams[] panels = FindObjectsOfType<PanelMovingParams>();
                foreach (PanelMovingParams panel in panels)
                {
                    // Meeting any panel without an Animation ends the handling at once, so nothing
                    // is closed and the quit check below is skipped.
                    if (panel.GetComponent<Animation>() == null)
                    {
                        return;
                    }

                    // Only the first panel that is focused, may close on Escape and is not
                    // animating gets closed, one per key press.
                    if (panel.OnFocus && panel.EscapeCloseAble && !panel.GetComponent<Animation>().isPlaying)
                    {
                        Close(panel.gameObject);
                        return;
                    }
                }

                // Reached only when no panel was closed: Escape on build index 0 quits while
                // EscapeQuite is set.
                if (Application.loadedLevel == 0 && EscapeQuite)
                {
                    Application.Quit();
                }
            }
        }

        public void Show(GameObject panel)
        {
            // The click plays on every call, even when the guards below turn the request away.
            NoislyController.Initiates.Play("Click");
            PanelMovingParams movingParams = panel.GetComponent<PanelMovingParams>();
            switch (movingParams.AnimationType)
            {
                case PanelMovingParams.AnimationShowingType.Display:

                    // Showing waits for any running animation to end and skips panels that are
                    // already focused. OnFocus is set before the hand-off, so a second Show in
                    // that state does nothing.
                    if (!panel.GetComponent<Animation>().isPlaying && !movingParams.OnFocus)
                    {
                        movingParams.OnFocus = true;
                        DisplayController.GetDisplayController().DisplayPanel(movingParams.Blackout, movingParams.BackgroundColor, movingParams.gameObject);
                    }
                    break;
                case PanelMovingParams.AnimationShowingType.Manifestation:
                    if (!panel.GetComponent<Animation>().isPlaying && !movingParams.OnFocus)
                    {
                        movingParams.OnFocus = true;
                        ManifestationController.GetManifestationController().DisplayPanel(movingParams.Blackout, movingParams.BackgroundColor, movingParams.gameObject);
                    }
                    break;
                case PanelMovingParams.AnimationShowingType.Moving:
                    if (!panel.GetComponent<Animation>().isPlaying && !movingParams.OnFocus)
                    {
                        movingParams.OnFocus = true;
                        MoveController.GetMoveController().MoveSide(movingParams.SideShow, movingParams.gameObject);
                    }
                    break;
                // Any other animation type is shown the same way as Display.
                default:
                    if (!panel.GetComponent<Animation>().isPlaying && !movingParams.OnFocus)
                    {
                        movingParams.OnFocus = true;
                        DisplayController.GetDisplayController().DisplayPanel(movingParams.Blackout, movingParams.BackgroundColor, movingParams.gameObject);
                    }
                    break;
            }
        }

        public void Close(GameObject panel)
        {
            NoislyController.Initiates.Play("Click");
            PanelMovingParams movingParams = panel.GetComponent<PanelMovingParams>();
            switch (movingParams.AnimationType)
            {
                case PanelMovingParams.AnimationShowingType.Display:
                    // Close mirrors Show: the panel must be focused and idle, OnFocus is cleared,
                    // and the Moving case uses SideClose instead of SideShow.
                    if (!panel.GetComponent<Animation>().isPlaying && movingParams.OnFocus)
                    {
                        movingParams.OnFocus = false;
                        DisplayController.GetDisplayController().ClosePanel(movingParams.Blackout, movingParams.BackgroundColor, movingParams.gameObject);
                    }
                    break;
                case PanelMovingParams.AnimationShowingType.Manifestation:
                    if (!panel.GetComponent<Animation>().isPlaying && movingParams.OnFocus)
                    {
                        movingParams.OnFocus = false;
                        ManifestationController.GetManifestationController().ClosePanel(movingParams.Blackout, movingParams.BackgroundColor, movingParams.gameObject);
                    }
                    break;
                case PanelMovingParams.AnimationShowingType.Moving:
                    if (!panel.GetComponent<Animation>().isPlaying && movingParams.OnFocus)
                    {
                        movingParams.OnFocus = false;
                        MoveController.GetMoveController().MoveSide(movingParams.SideClose, movingParams.gameObject);
                    }
                    break;
                default:
                    if (!panel.GetComponent<Animation>().isPlaying && movingParams.OnFocus)
                    {
                        movingParams.OnFocus = false;
                        DisplayController.GetDisplayController().ClosePanel(movingParams.Blackout, movingParams.BackgroundColor, movingParams.gameObject);
                    }
                    break;
            }
        }
    }
}
