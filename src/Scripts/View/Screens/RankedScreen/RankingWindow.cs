/*
 * Shows a ranked map's leaderboard: Show hides the slots, resets both texts and asks
 * RankingService for the map's scores, and the answer comes back through OnLoaded or OnFailed.
 * Each callback carries the map it was asked for and is dropped when another map has been shown
 * since or the window is destroyed, so a late answer for an older pick cannot overwrite the
 * current one.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;
using TMPro;

namespace Rendania.View.Screens.RankedScreen
{
    // The ranking of the picked ranked map: a loading text while the scores come, then the slots, or the failure text.
    public class RankingWindow : HexMB
    {
        public RankingSlot[] slots;
        public TextMeshProUGUI loadingText;
        public TextMeshProUGUI failedText;

        MapModel shownMap;

        public void Show(MapModel map)
        {
            shownMap = map;
            SwitchSlots(false);
            // The failure text gets its term now but stays hidden until OnFailed.
            ShowText(failedText, false, "Screens/Ranked/LoadingFailed");
            ShowText(loadingText, true, "Screens/Ranked/Loading");

            RankingService.GetScores(map.Hash,
                scores => OnLoaded(map, scores),
                exception => OnFailed(map, exception));
        }

        void OnLoaded(MapModel map, List<RankedScore> scores)
        {
            if (Destroyed || map != shownMap) return;

            loadingText.gameObject.SetActive(false);
            for (var i = 0; i < slots.Length; i++)
            {
                // Slots past the number of scores get null; with 10 slots and 3 scores, slots 3 to
                // 9 are set up with null.
                slots[i].Setup(i < scores.Count ? scores[i] : null);
            }
        }

        void OnFailed(MapModel map, Exception exception)
        {
            // The warning is logged even when the answer is stale or the window is gone.
            Log.Warning($"Ranking of {map.DisplayName} failed: {exception.Message}");
            if (Destroyed || map != shownMap) return;

            loadingText.gameObject.SetActive(false);
            failedText.gameObject.SetActive(true);
        }

        void SwitchSlots(bool active)
        {
            foreach (var slot in slots)
            {
                slot.SetActive(active);
            }
        }

        void ShowText(TextMeshProUGUI label, bool active, string term)
        {
            label.text = GetText(term);
            label.gameObject.SetActive(active);
        }
    }
}
