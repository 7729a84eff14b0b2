/*
 * Scene component that serves menu icons through a static Instance: Awake registers it and
 * OnDestroy clears it, so Instance is null before the object wakes and after it is destroyed.
 * GetIconFor maps a race, and GetRankingIconFor a faction, to a sprite assigned in the inspector.
 */
using System;
using UnityEngine;

namespace Rendania.View
{
    public class MenuGraphicReferences : MonoBehaviour, IMenuGraphicReferences
    {
        public Sprite NoneIcon;
        public Sprite SvarogIcon;
        public Sprite DevanaIcon;
        public Sprite NyjaIcon;
        public Sprite VelesIcon;


        public Sprite NoneRankingIcon;
        public Sprite RedRankingIcon;
        public Sprite GreenRankingIcon;
        public Sprite BlueRankingIcon;
        public Sprite MagnetaRankingIcon;



        /// <summary>
        /// The setter is private, so only Awake and OnDestroy change it.
        /// </summary>
        public static IMenuGraphicReferences Instance { get; private set; }
        public void Awake()
        {
            // A second instance's Awake replaces the first as Instance.
            Instance = this;
        }

        public void OnDestroy()
        {
            Instance = null;
        }

        public Sprite GetIconFor(Race race)
        {
            switch (race)
            {
                case Race.None:
                    return NoneIcon;
                case Race.Svarog:
                    return SvarogIcon;
                case Race.Devana:
                    return DevanaIcon;
                case Race.Nyja:
                    return NyjaIcon;
                case Race.Veles:
                    return VelesIcon;
                default:
                    // Any Race value outside the five listed throws instead of returning null.
                    throw new NotImplementedException("Can't find icon for: " + race);
            }
        }

        public Sprite GetRankingIconFor(Faction faction)
        {
            switch (faction)
            {
                case Faction.Red:
                    return RedRankingIcon;
                case Faction.Green:
                    return GreenRankingIcon;
                case Faction.Blue:
                    return BlueRankingIcon;
                case Faction.Magenta:
                    return MagnetaRankingIcon;
                case Faction.Neutral:
                // Neutral and None share NoneRankingIcon; any other unlisted value throws.
                case Faction.None:
                    return NoneRankingIcon;
                default:
                    throw new NotImplementedException("Can't find icon for: " + faction);
            }
        }
    }
}
