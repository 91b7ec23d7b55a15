/*
 * Groups one quest's UI references, its texts and icons, for assignment in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.WizzardSwipeEngine
{
    [System.Serializable]
    public class Quest
    {
        public Text TextQuest;
        public Text TextQuestMoney;
        public Image ImageMoney;

        public Image ImageFailed;
    }
}
