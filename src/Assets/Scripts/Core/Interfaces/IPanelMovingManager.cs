/*
 * Declares showing and closing panels, handling Escape, and returning the panel on focus.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Interfaces
{
    public interface IPanelMovingManager
    {
        GameObject GetPanelOnFocuse();

        void EscapeHandler();

        void Show(GameObject panel);

        void Close(GameObject panel);
    }
}
