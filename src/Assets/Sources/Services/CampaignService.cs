/*
 * Tracks campaign order and progress. On loading, it flattens all chapters into one ordered list.
 * Progress is the set of finished map hashes kept by PlayerStateService, and analytics get a level
 * number from GetLevelOf. The first chapter is treated as the tutorial. Finishing a map reports it
 * to analytics, reports any tutorial step and then records the hash.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;

namespace Rendania.Services {
  public class CampaignService : Service, ICampaignService {
    private readonly List<MapModel> campaign = new List<MapModel>();

    public CampaignService() {}

    protected override void OnLoading(Action onLoaded) {
      foreach (MapsCollection chapter in Settings.CampaignChapters) {
        foreach (MapModel map in chapter.maps) {
          campaign.Add(map);
        }
      }

      onLoaded();
    }

    public override void OnGameStart() {
      if (Services.MapService.IsCampaignMap) {
        CampaignMapStarted(GetLevelOf(Services.MapService.Model));
      }
    }

    private void CampaignMapStarted(int level) {
      Services.AnalyticsService.CampaignLevelStarted(level);
    }

    public void CampaignMapFinished(MapModel map) {
      Services.AnalyticsService.CampaignLevelFinished(GetLevelOf(map));

      if (IsTutorial(map)) {
        TutorialLevelFinished(map);
      }

      CampaignProgresseed(map);
    }

    private void TutorialLevelFinished(MapModel map) {
      Services.AnalyticsService.TutorialStep(GetLevelOf(map));
      if (IsLastInChapter(map)) {
        // Tutorial completion fires when the last map of the first chapter is finished.
        Services.AnalyticsService.TutorialCompleted();
      }
    }

    public MapModel GetNextInChapter(MapModel map) {
      MapsCollection chapter = GetChapterOf(map);

      if (IsLastInChapter(map, chapter)) {
        return null;
      }

      // Throws through GetChapterOf if the map is in no chapter.
      return chapter.maps[chapter.maps.IndexOf(map) + 1];
    }

    public MapModel GetFirstUnfinishedMap(MapsCollection chapterModel) {
      for (int i = 0; i < chapterModel.maps.Count; i++) {
        if (!IsMapFinished(chapterModel.maps[i])) {
          return chapterModel.maps[i];
        }
      }

      return null;
    }

    private void CampaignProgresseed(MapModel map) {
      Services.PlayerStateService.MapFinished(map.Hash);
    }

    public bool IsCampaign(MapModel map) {
      return Settings.CampaignChapters.ContainsMap(map);
    }

    private bool IsTutorial(MapModel map) {
      return Settings.CampaignChapters[0].maps.Contains(map);
    }

    public bool IsChapterFinished(MapsCollection chapter) {
      // Only the last map counts; an empty chapter throws.
      return IsMapFinished(chapter.maps[chapter.maps.Count - 1]);
    }

    public bool IsMapFinished(MapModel model) {
      return Services.PlayerStateService.GetFinishedMaps().Contains(model.Hash);
    }
    
    public bool IsLastInChapter(MapModel map) {
      return IsLastInChapter(map, GetChapterOf(map));
    }

    public bool IsLastInChapter(MapModel map, MapsCollection chapter) {
      return chapter.maps.IndexOf(map) == chapter.maps.Count - 1;
    }

    public bool IsMapPlayable(MapModel model) {
      // Unlocking follows the flattened list, so a chapter's first map needs the previous
      // chapter's last map. Maps at index 0 or outside the campaign (index -1) are always
      // playable.
      return IsMapFinished(model) || campaign.IndexOf(model) <= 0 || IsMapFinished(campaign[campaign.IndexOf(model) - 1]);
    }

    public MapsCollection GetChapterOf(MapModel map) {
      for (int chapterIndex = 0; chapterIndex < Settings.CampaignChapters.Count; chapterIndex++) {
        for (int mapIndex = 0; mapIndex < Settings.CampaignChapters[chapterIndex].maps.Count; mapIndex++) {
          if (Settings.CampaignChapters[chapterIndex].maps[mapIndex] == map) {
            return Settings.CampaignChapters[chapterIndex];
          }
        }
      }

      throw new Exception($"Map {map.DisplayName} does not belong in any chapter!");
    }

    /// <summary>
    /// Maps are numbered from 1 across chapters, with 100 added after each chapter. With 3 maps in
    /// chapter one, the second map of chapter two is 3 + 100 + 2 = 105. A map in no chapter gets
    /// the running total after the last chapter.
    /// </summary>
    public int GetLevelOf(MapModel map) {
      int level = 0;

      for (int chapterIndex = 0; chapterIndex < Settings.CampaignChapters.Count; chapterIndex++) {
        for (int mapIndex = 0; mapIndex < Settings.CampaignChapters[chapterIndex].maps.Count; mapIndex++) {
          level++;

          if (Settings.CampaignChapters[chapterIndex].maps[mapIndex] == map) {
            return level;
          }
        }
        
        level += 100;
      }
      
      return level;
    }
  }
}
