/*
 * Drives the ranked game-result popup. On a loss, SetUp stores only the flag and the callback. On
 * a win, it checks for a nickname, records the time, builds the current score, loads the map's
 * personal best, fills both slots and reports the finished map to RankingService. CloseClicked
 * either goes to the menu or posts a better score, which shows a sending panel that later gives
 * way to the menu or to an error panel with retry.
 */
using System;
using Rendania.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View.Popups.GameResult
{
    public class RankedManager : GameResultManager
    {
        /// <summary>
        /// Only its x is used: the scores panel and close button move to it horizontally when the
        /// nickname picker is shown.
        /// </summary>
        public Vector2 scoresSidePosition;
        public GameObject errorPanel;
        public GameObject sendingPanel;
        public RectTransform scoresPanel;
        public RectTransform closeButton;

        public ScoreSlot currentScore;
        public ScoreSlot personalBestScore;

        public NickPicker nickPicker;
        public Toggle sendToggle;
        public Button retryButton;


        private bool playerWon;
        private Action hide;

        private Model.RankedScoreState current;
        private Model.RankedScoreState personalBest;

        /// <summary>
        /// Recorded once in SetUp, so the stored score state and every posted score, retries
        /// included, carry the same time.
        /// </summary>
        private long timeStamp;

        public override void SetUp(bool playerWon, Faction winner, Action hide)
        {
            this.playerWon = playerWon;
            this.hide = hide;

            if (!playerWon)
            {
                return;
            }

            CheckNick();
            // Must run before SetupScores, which copies timeStamp into the current score state.
            SetUpTime();
            SetupScores();
            SetupScoresTexts();
            // Reads current and personalBest, so it must follow SetupScores.
            SetUpSendToggle();
            // Receives a freshly built RankedScore from the live services, not the stored current
            // state.
            RankingService.RankedMapFinished(GetCurrentScore());
        }

        private void SetUpSendToggle()
        {
            sendToggle.gameObject.SetActive(playerWon && current.BeterThen(personalBest));
        }

        private void CheckNick()
        {
            if(PlayerStateService.HasNick())
            {
                return;
            }

            ShowNickPicker();
        }

        private void ShowNickPicker()
        {
            nickPicker.SetActive(true);
            // The x moves to the side position to make room for the picker, and y keeps its
            // present value.
            scoresPanel.anchoredPosition = new Vector2(scoresSidePosition.x, scoresPanel.anchoredPosition.y);
            closeButton.anchoredPosition = new Vector2(scoresSidePosition.x, closeButton.anchoredPosition.y);
        }

        private void SetUpTime()
        {
            timeStamp = TimeService.Time;
        }

        private void SetupScores()
        {
            current = GetCurrenScoreState();
            personalBest = PlayerStateService.GetPersonalBestFor(MapService.MapHash);
        }

        private void SetupScoresTexts()
        {
            // Reached only after a win, since SetUp returns early on a loss.
            currentScore.SetUp(playerWon ? current : null);
            personalBestScore.SetUp(personalBest);
            // Shows only the scores panel and hides the sending panel, the error panel and the
            // retry button.
            SwitchPanels(true);
        }

        public override string GetResultText(bool playerWon, Faction winner)
        {
            return playerWon ? GetText("Screens/GameResults/Single_PlayerWon")
                : GetText("Screens/GameResults/Single_PlayerLost");
        }

        public override void CloseClicked()
        {
            if (ShouldClose())
            {
                hide();
                Controller.ShowMenu();
                return;
            }

            SendScore();
        }

        /// <summary>
        /// Closing is chosen when nothing better exists to send, when a send is running or has
        /// failed, or when the toggle is off or no nickname is set. Only otherwise does a click
        /// post the score.
        /// </summary>
        private bool ShouldClose()
        {
            if(!playerWon || !current.BeterThen(personalBest))
            {
                return true;
            }

            if (sendingPanel.activeInHierarchy || errorPanel.activeInHierarchy)
            {
                return true;
            }

            if (!sendToggle.isOn || !PlayerStateService.HasNick())
            {
                return true;
            }
            return false;
        }

        private void SendScore()
        {
            // The sending panel is active while the post runs, so a second close click goes to the
            // menu instead of posting again.
            SwitchPanels(false, true);
            RankingService.PostScore(GetCurrentScore(), OnSendScucess, OnSendFailure);
        }

        private void SwitchPanels(bool scores = false, bool sending = false, bool error = false)
        {
            scoresPanel.gameObject.SetActive(scores);
            sendingPanel.SetActive(sending);
            errorPanel.SetActive(error);
            retryButton.gameObject.SetActive(error);
        }

        private void OnSendScucess()
        {
            // The post can finish after this object is destroyed; the Destroyed check then skips
            // hiding and showing the menu.
            if (Destroyed)
            {
                return;
            }
            hide();
            Controller.ShowMenu();
        }

        private void OnSendFailure(Exception exception)
        {
            // The exception is logged even when the popup is already destroyed.
            Log.Exception(exception);
            if (Destroyed)
            {
                return;
            }
            SetUpRetry();
            SwitchPanels(false, false, true);
        }

        private void SetUpRetry()
        {
            // Clearing listeners first keeps repeated failures from stacking several SendScore
            // handlers on the retry button.
            retryButton.onClick.RemoveAllListeners();
            AddButtonEvent(retryButton, SendScore);
        }

        private Model.RankedScoreState GetCurrenScoreState()
        {
            // The score value is the turn count from TurnService.
            return new Model.RankedScoreState
            {
                mapHash = MapService.MapHash,
                score = TurnService.TurnCount,
                difficulty = GamePlaySettingsService.Difficulty,
                timeStamp = timeStamp
            };
        }

        private Model.RankedScore GetCurrentScore()
        {
            // Built anew on each call, so a retry sends the current nickname and turn count
            // together with the stored timeStamp.
            return new Model.RankedScore
            {
                Id = MapService.MapHash,
                PlayerId = CognitoService.PlayerId,
                PlayerName = PlayerStateService.GetNick(),
                Score = TurnService.TurnCount,
                Difficulty = (int)GamePlaySettingsService.Difficulty,
                Race = (int)RacesService.GetRace(GameStatsService.PlayerFaction),
                Faction = (int)GameStatsService.PlayerFaction,
                TimeStamp = timeStamp
            };
        }

    }
}
