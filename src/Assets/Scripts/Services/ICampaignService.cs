/*
 * Declares campaign progress queries over MapModel maps grouped into MapsCollection chapters, such
 * as finished, playable, last or next in chapter, plus a call recording a finished map.
 */
using Rendania.Model;

namespace Rendania.Services {
  public interface ICampaignService : IService {

    void CampaignMapFinished(MapModel map);

    bool IsChapterFinished(MapsCollection chapter);

    bool IsLastInChapter(MapModel map);

    bool IsCampaign(MapModel model);

    bool IsMapFinished(MapModel model);

    bool IsMapPlayable(MapModel model);

    MapModel GetNextInChapter(MapModel map);

    MapModel GetFirstUnfinishedMap(MapsCollection chapterModel);
  }
}
