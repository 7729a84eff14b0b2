/*
 * Builds the campaign list once in Start. Each chapter heading is spawned and then that chapter's
 * map slots, all under one parent, so headings and slots come out interleaved in settings order.
 * The back button returns to the menu, and the list starts scrolled to the bottom. A sound plays
 * each time the screen is enabled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Rendania.View;
using Rendania.Services;
using Rendania.Model;

namespace Rendania.View
{
    public class CampaignScreen : ScreenController
    {
        public Button backButton;

        public Transform slotsParent;
        public CampaignSlot slotsPrefab;
        public CampaignChapter chaptersPrefab;

        public ScrollRect scrollRect;

        void Start()
        {
            SetupBackButton();
            SetupSlots();
            SetupScrollRect();
        }

        private void OnEnable()
        {
            // OnEnable runs on every activation, while Start builds slots only once per instance.
            SoundsManager.PlaySoundEffect(SoundReferences.CampaignScreen);
        }

        void SetupBackButton()
        {
            backButton.onClick.AddListener(screensManger.ShowMenu);
        }

        void SetupSlots()
        {
            foreach (var chapter in Settings.CampaignChapters)
            {
                SpawnChapterSlot(chapter);
                foreach (var map in chapter.maps)
                    SpawnSlot(map);
            }
        }

        void SpawnSlot(MapModel mapModel)
        {
            var slot = Instantiate(slotsPrefab, slotsParent);
            slot.Setup(mapModel);
        }

        private void SpawnChapterSlot(MapsCollection chapter)
        {
            var slot = Instantiate(chaptersPrefab, slotsParent);
            slot.Setup(chapter.displayName);
        }

        void SetupScrollRect()
        {
            // Zero is the bottom end of a vertical ScrollRect.
            scrollRect.verticalNormalizedPosition = 0;
        }
    }
}
