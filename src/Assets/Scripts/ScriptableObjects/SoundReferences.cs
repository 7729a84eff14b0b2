/*
 * Asset listing the game's audio clips by area. Clips with several variants are stored in arrays,
 * and each property read returns a random element through ArrayShuffler; single clips are returned
 * as assigned. Pick and difficulty sounds are chosen by switch and throw for values that have no
 * clip. Ranked map slot sounds cycle through their array in order rather than at random.
 */
using UnityEngine;

namespace Rendania.ScriptableObjects {
	[CreateAssetMenu(menuName = "Hex/Settings/SoundReferences")]
	public class SoundReferences : ScriptableObject, ISoundReferences {
		#region COMMON
		[Header("COMMON")]
		public AudioClip[] buttonClicks;
		#endregion

		#region UNITS
		[Header("UNITS")]
		public AudioClip[] unitPick;
		public AudioClip[] unitMove;
		public AudioClip[] unitArrival;
		public AudioClip[] unitAttackStart;
		public AudioClip[] unitAttackWon;
		public AudioClip[] unitAttackLost;
		public AudioClip[] unitCityCapture;
		public AudioClip[] unitHoldsPosition;
		public AudioClip[] unitEmptyCityCapture;
		#endregion

		#region GAME FLOW
		[Header("GAME FLOW")]
		public AudioClip yourTurn;
		public AudioClip gameWon;
		public AudioClip gameLost;
		public AudioClip goalsPopup;
		public AudioClip directoryPopup;
		public AudioClip directoryPopupClick;
		#endregion

		#region MENU
		[Header("MENU")]
		public AudioClip campaignScreen;
		public AudioClip[] rankedMapSlotSound;
		#endregion

		#region PICK SCREEN
		[Header("PICK SCREEN")]
		public AudioClip pickSoundSvarog;
		public AudioClip pickSoundNyja;
		public AudioClip pickSoundDevana;
		public AudioClip pickSoundVeles;

		public AudioClip easyButton;
		public AudioClip mediumButton;
		public AudioClip hardButton;
		#endregion

		#region SKILLS
		[Header("SKILLS")]
		public AudioClip skillRest;
		public AudioClip skillNyja;
		#endregion

		#region POWER UPS
		[Header("POWER UPS")]
		public AudioClip powerup;
		#endregion
		
		/// <summary>
		/// Each read can return a different clip, so store the result if the same clip is needed
		/// twice.
		/// </summary>
		public AudioClip ButtonClick => ArrayShuffler.RandomElement(buttonClicks);

		public AudioClip UnitPick => ArrayShuffler.RandomElement(unitPick);

		public AudioClip UnitMove => ArrayShuffler.RandomElement(unitMove);

		public AudioClip UnitArrival => ArrayShuffler.RandomElement(unitArrival);

		public AudioClip UnitAttackStart => ArrayShuffler.RandomElement(unitAttackStart);

		public AudioClip UnitAttackWon => ArrayShuffler.RandomElement(unitAttackWon);

		public AudioClip UnitAttackLost => ArrayShuffler.RandomElement(unitAttackLost);

		public AudioClip UnitCityCapture => ArrayShuffler.RandomElement(unitCityCapture);
		public AudioClip UnitHoldsPosition => ArrayShuffler.RandomElement(unitHoldsPosition);
		public AudioClip UnitEmptyCityCapture => ArrayShuffler.RandomElement(unitEmptyCityCapture);
		public AudioClip CampaignScreen => campaignScreen;

		public AudioClip YourTurn => yourTurn;

		public AudioClip GameWon => gameWon;

		public AudioClip GameLost => gameLost;

		public AudioClip GoalsPopup => goalsPopup;

		public AudioClip DirectoryPopup => directoryPopup;

		public AudioClip DirectoryPopupClick => directoryPopupClick;

		public AudioClip SkillRest => skillRest;

		public AudioClip SkillNyja => skillNyja;

		public AudioClip Powerup => powerup;

		/// <summary>
		/// Counts the ranked slot sounds issued so far. Because the field is private and not
		/// serialized, it starts at zero whenever the asset is loaded, and all callers share it.
		/// </summary>
		private int lastIssuedSlotSound;
		
		/// <summary>
		/// Only the four listed races have pick sounds. Race.None or any other value throws
		/// NotImplementedException.
		/// </summary>
		public AudioClip GetPickSoundFor(Race race) {
			switch (race) {
				case Race.Svarog:
					return pickSoundSvarog;
				case Race.Devana:
					return pickSoundDevana;
				case Race.Nyja:
					return pickSoundNyja;
				case Race.Veles:
					return pickSoundVeles;
				default:
					throw new System.NotImplementedException("No pick sound for: " + race);
			}
		}
		/// <summary>
		/// Only Easy, Medium and Hard are mapped; any other difficulty throws, and its message
		/// reuses the pick-sound wording.
		/// </summary>
		public AudioClip GetDifficultySoundFor(Difficulty difficulty) {
			switch (difficulty) {
				case Difficulty.Easy:
					return easyButton;
				case Difficulty.Medium:
					return mediumButton;
				case Difficulty.Hard:
					return hardButton;
				default:
					throw new System.NotImplementedException("No pick sound for: " + difficulty);
			}
		}
		
		public AudioClip GetRankedMapSlotSound() {
			// The counter is incremented first and the index uses the counter minus one, so calls
			// return 0, 1, 2 and then wrap. With three clips the fourth call returns index 0. The
			// array must hold at least one clip, because modulo by zero throws.
			lastIssuedSlotSound++;
			return rankedMapSlotSound[(lastIssuedSlotSound - 1) % rankedMapSlotSound.Length];
		}
	}
}
