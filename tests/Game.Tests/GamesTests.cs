/*
 * Drives the client through the contests, the show-off match, the daily quiz, the run game and the
 * frame ranks, and checks each screen against the in-process server's account. Contest tests write
 * the server's shared ContestStep under its lock, start a returning player and reach the stadium
 * through the living room's alarm panel. They reset the step to 0 in finally, so each test starts
 * from a known step. Assertions read the server account through Me() and wait on screen changes
 * with game.Until. Player.Shell.Show() is passed to xUnit as the message shown when a wait fails.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary> J41-J47: the contests, the show-off game, the daily quiz, the run game and the frame ranks. </summary>
	public class GamesTests
	{
		/// <summary> Starts a returning player with the server's contest at step (define.eContestStep, -1 none open). </summary>
		static Game AtContest(int step, Action<GameServer.Account> setup = null)
		{
			// The step is written before Game.Returning starts the client, so the client's first
			// contest query already sees it. Steps used here: -1 for none open, then 0 to 5 for
			// the stages the tests walk through.
			lock (Game.Server.State)
				Game.Server.State.ContestStep = step;
			return Game.Returning(setup);
		}

		/// <summary>
		/// Restores step 0, the joining step. Every contest test calls this from finally, so a
		/// failed assertion cannot leave a later step behind for the next test.
		/// </summary>
		static void EndContest()
		{
			lock (Game.Server.State)
				Game.Server.State.ContestStep = 0;
		}

		/// <summary> The living room's contest button, in the alarm panel. </summary>
		static void ToStadium(Game game)
		{
			game.Click("LivingRoomSceneUI/AlarmBtn");
			game.Click("LivingRoomSceneUI/AlarmSlidePanel/ContestBtn");
		}

		/// <summary>
		/// Finds the signed-in player's server account by the id the client stored in Preference,
		/// under the same lock every other access here takes.
		/// </summary>
		static GameServer.Account Me()
		{
			lock (Game.Server.State)
				return Game.Server.State.Find(Preference.GetAccountId());
		}

		[Fact]
		public void J41_joining_contest_1_enters_the_subject_stat_and_shows_the_rank()
		{
			try
			{
				// 100000 coins pass the join check, while 99999 are refused in the J41_J46 test,
				// so the fee threshold lies between the two. Four distinct stats let the later
				// assertion show that exactly one of them was entered.
				using (Game game = AtContest(0, a => { a.Coin = 100000; a.Baby.Stat = new[] { 11, 12, 13, 14 }; }))
				{
					ToStadium(game);
					game.Show(eUI.Contest1JoinUI);
					// Waits for the contest info to replace the "-" placeholder before pressing
					// join.
					Assert.True(game.Until(() => game.Label("Contest1JoinUI/LeftTime") != "-"));
					game.Click("Contest1JoinUI/JoinBtn");
					game.Show(eUI.Contest1ProgressUI);
					Assert.True(game.Until(() => game.Label("Contest1ProgressUI/MyLayer/Rank") != "-"), Player.Shell.Show());
					GameServer.Account me = Me();
					// The shown stat must equal the server's ContestCoin, and the next line pins
					// that value to one of the baby's four seeded stats.
					Assert.Equal(game.Label("Contest1ProgressUI/MyLayer/Stat"), me.ContestCoin.ToString());
					Assert.Contains(me.ContestCoin, new[] { 11, 12, 13, 14 });
					// The rank row holds the nickname without the packet's padding.
					Assert.Equal(me.Nick, game.Label("Contest1ProgressUI/ScrollView/Table/e_" + (int.Parse(game.Label("Contest1ProgressUI/MyLayer/Rank")) - 1) + "/Name"));
					// Joining replaces the join screen rather than stacking the progress screen on
					// top of it.
					Assert.False(game.Visible(eUI.Contest1JoinUI));
				}
			}
			finally { EndContest(); }
		}

		[Fact]
		public void J42_contest_2_release_submits_the_gauges_and_the_results_rank_it()
		{
			try
			{
				// Step 3 opens the second contest's join screen. Stats of 100 keep the gauge
				// scores from being scaled down by the baby.
				using (Game game = AtContest(3, a => a.Baby.Stat = new[] { 100, 100, 100, 100 }))
				{
					ToStadium(game);
					game.Show(eUI.Contest2JoinUI);
					Assert.True(game.Until(() => game.Find("Contest2JoinUI/StartBtn").activeInHierarchy));
					// The notice layer is dismissed first, so the press reaches the start button.
					game.Click("Contest2JoinUI/NotiLayer/OkBtn");
					// Press, hold for 0.3 s, then release: the release submits the gauges, and the
					// result layer shows the server's score.
					Assert.True(UICamera.Press(game.Find("Contest2JoinUI/StartBtn")));
					game.Wait(0.3f);
					Assert.True(UICamera.Release(game.Find("Contest2JoinUI/StartBtn")));
					Assert.True(game.Until(() => game.Find("Contest2JoinUI/ResultLayer").activeInHierarchy), Player.Shell.Show());
					int[] score = Me().Contest2Score;
					// The server stores four gauge values followed by their total at index 4. For
					// example, gauges 20, 30, 25 and 25 store 100 in score[4], which the result
					// label must match.
					Assert.Equal(score.Take(4).Sum(), score[4]);
					Assert.Equal(score[4].ToString(), game.Label("Contest2JoinUI/ResultLayer/Score"));

					// The results, once the contest has moved on to them.
					lock (Game.Server.State)
						Game.Server.State.ContestStep = 5;
					// Step 5 is the results stage. Closing returns to the world map, and its
					// stadium button now opens the result screen instead of the join screen.
					game.Click("Contest2JoinUI/CloseBtn");
					game.Show(eUI.WorldMapSceneUI);
					game.Click("WorldMapSceneUI/StadiumBtn");
					game.Show(eUI.Contest2ResultUI);
					Assert.True(game.Until(() => game.Label("Contest2ResultUI/MyLayer/Rank") != "-"), Player.Shell.Show());
					// The rank label ends with the submitted total in parentheses, which ties the
					// ranking to this run's score.
					Assert.EndsWith("(" + score[4] + ")", game.Label("Contest2ResultUI/MyLayer/Rank"));
				}
			}
			finally { EndContest(); }
		}

		[Fact]
		public void J41_J42_the_stadium_opens_the_screen_of_each_later_step()
		{
			try
			{
				// A ContestCoin of 5 records an entry, so at step 1 the stadium opens the progress
				// screen.
				using (Game game = AtContest(1, a => a.ContestCoin = 5))
				{
					ToStadium(game);
					game.Show(eUI.Contest1ProgressUI);
					Assert.True(game.Until(() => game.Label("Contest1ProgressUI/MyLayer/Rank") != "-"));
					game.Click("Contest1ProgressUI/CloseBtn");
					game.Show(eUI.WorldMapSceneUI);

					// The client stays open while the step changes, which shows that the stadium
					// reads the step again on each visit.
					lock (Game.Server.State)
						Game.Server.State.ContestStep = 2;
					game.Click("WorldMapSceneUI/StadiumBtn");
					game.Show(eUI.Contest1FailUI);
					game.Click("Contest1FailUI/CloseBtn");
					game.Show(eUI.WorldMapSceneUI);

					// The final's judging: a notice, then back to the world map.
					lock (Game.Server.State)
						Game.Server.State.ContestStep = 4;
					game.Click("WorldMapSceneUI/StadiumBtn");
					game.Show(eUI.MsgBoxUI);
					// The message must be the FINAL_AUDIT text, and OK must return to the world
					// map without leaving the stadium scene up.
					Assert.Equal(Framework.ins.GetText().m_Text.FINAL_AUDIT, game.Label("MsgBoxUI/Panel/Msg"));
					game.Click("MsgBoxUI/Panel/One/OkBtn");
					game.Show(eUI.WorldMapSceneUI);
					Assert.True(game.Until(() => !game.Visible(eUI.StadiumSceneUI)));
				}
			}
			finally { EndContest(); }
		}

		[Fact]
		public void J43_with_no_contest_open_the_stadium_shows_the_notice()
		{
			try
			{
				// Step -1 means no contest is open, so the stadium shows the notice instead of any
				// join screen.
				using (Game game = AtContest(-1))
				{
					ToStadium(game);
					game.Show(eUI.ContestNoticeUI);
					// Waits until Date1 leaves its "-" placeholder on tab e_2, then checks that
					// the month label matches the server's ContestMonth.
					game.Click("ContestNoticeUI/Panel/Tabs/e_2");
					Assert.True(game.Until(() => game.Label("ContestNoticeUI/Panel/Layer3/Date1") != "-"));
					Assert.Equal(Game.Server.State.ContestMonth.ToString(), game.Label("ContestNoticeUI/Panel/Layer3/Month"));
					Assert.False(game.Visible(eUI.Contest1JoinUI));
					game.Click("ContestNoticeUI/Panel/CloseBtn");
					game.Show(eUI.WorldMapSceneUI);
				}
			}
			finally { EndContest(); }
		}

		[Fact]
		public void J44_show_off_against_a_rival_records_the_match_and_closes_the_title()
		{
			// No shared server setting changes here, so there is no finally.
			using (Game game = Game.Returning())
			{
				game.Click("LivingRoomSceneUI/Btns/e_5");
				game.Show(eUI.MainRoomSceneUI);
				game.Click("MainRoomSceneUI/VsBtn");
				game.Show(eUI.ShowOffLobbyUI);
				// Waits for the VS button's Active child to show before pressing it.
				Assert.True(game.Until(() => game.Find("ShowOffLobbyUI/Panel/VsBtn/Active").activeInHierarchy), Player.Shell.Show());
				game.Click("ShowOffLobbyUI/Panel/VsBtn");
				game.Show(eUI.ShowOffGameUI);
				// The same 0.3 s press and release that the contest gauges use.
				Assert.True(UICamera.Press(game.Find("ShowOffGameUI/Panel/StartBtn")));
				game.Wait(0.3f);
				Assert.True(UICamera.Release(game.Find("ShowOffGameUI/Panel/StartBtn")));
				game.Show(eUI.ShowOffResultUI);
				GameServer.Account me = Me();
				// Exactly one match is recorded, whether it was won, lost or drawn.
				Assert.Equal(1, me.ShowWin + me.ShowLose + me.ShowDraw);
				Assert.True(me.ShowTitleFinished[0]);
				game.Click("ShowOffResultUI/Panel/OkBtn");
				game.Show(eUI.ShowOffLobbyUI);
				// With the first title finished, the lobby disables that title's button, row e_1.
				Assert.True(game.Until(() => !game.Find("ShowOffLobbyUI/Panel/TitleLayer/e_1").GetComponent<UIButton>().isEnabled));
			}
		}

		[Fact]
		public void J44_show_off_release_scores_the_selected_title_at_its_shown_rate()
		{
			// With every stat at 100 a score equals the shown rate.
			using (Game game = Game.Returning(a => a.Baby.Stat = new[] { 100, 100, 100, 100 }))
			{
				game.Click("LivingRoomSceneUI/Btns/e_5");
				game.Show(eUI.MainRoomSceneUI);
				game.Click("MainRoomSceneUI/VsBtn");
				game.Show(eUI.ShowOffLobbyUI);
				Assert.True(game.Until(() => game.Find("ShowOffLobbyUI/Panel/VsBtn/Active").activeInHierarchy), Player.Shell.Show());
				game.Click("ShowOffLobbyUI/Panel/VsBtn");
				game.Show(eUI.ShowOffGameUI);
				Assert.True(UICamera.Press(game.Find("ShowOffGameUI/Panel/StartBtn")));
				game.Wait(0.3f);
				Assert.True(UICamera.Release(game.Find("ShowOffGameUI/Panel/StartBtn")));
				// After the release, the first gauge's MyNext equals its Rate label. For example,
				// a Rate of 30 must give a MyNext of 30.
				Assert.Equal(game.Label("ShowOffGameUI/Panel/GaugeLayer/e_1/Rate"), game.Label("ShowOffGameUI/Panel/GaugeLayer/e_1/MyNext"));
			}
		}

		[Fact]
		public void J44_the_show_off_lobby_opened_again_lists_the_rivals_as_they_are_now()
		{
			// Kept outside the try so finally can remove the rival even if an assertion fails.
			GameServer.Account rival = null;
			try
			{
				using (Game game = Game.Returning())
				{
					// A player's nickname ends in daddy or mom; the server lists the first accounts.
					lock (Game.Server.State)
					{
						// The nickname gets the DADDY suffix, matching the rule in the comment
						// above.
						rival = Game.Server.State.NewAccount("", Game.NewName());
						rival.Nick = Game.NewName() + " " + Framework.ins.GetText().m_Text.DADDY;
						rival.Baby = new GameServer.Baby { Name = Game.NewName() };
						// Remove then Insert moves the rival to index 0 without listing it twice.
						Game.Server.State.Accounts.Remove(rival);
						Game.Server.State.Accounts.Insert(0, rival);
					}
					game.Click("LivingRoomSceneUI/Btns/e_5");
					game.Show(eUI.MainRoomSceneUI);
					// The first pass shows the new account's level 1. Raising rival.Lv to 7
					// afterwards makes the second pass prove that reopening the lobby fetches the
					// list again.
					foreach (int lv in new[] { 1, 7 })
					{
						game.Click("MainRoomSceneUI/VsBtn");
						game.Show(eUI.ShowOffLobbyUI);
						Assert.True(game.Until(() => game.Find("ShowOffLobbyUI/Panel/VsBtn/Active").activeInHierarchy), Player.Shell.Show());
						Assert.Equal(rival.Nick, game.Label("ShowOffLobbyUI/Panel/ScrollView/Table/e_0/Name"));
						Assert.Equal(lv.ToString(), game.Label("ShowOffLobbyUI/Panel/ScrollView/Table/e_0/Lv"));
						game.Click("ShowOffLobbyUI/Panel/CloseBtn");
						Assert.True(game.Until(() => !game.Visible(eUI.ShowOffLobbyUI)));
						lock (Game.Server.State)
							rival.Lv = 7;
					}
				}
			}
			finally
			{
				// Removes the rival so it does not head the rival lists of later tests.
				lock (Game.Server.State)
					Game.Server.State.Accounts.Remove(rival);
			}
		}

		[Fact]
		public void J45_daily_quiz_answer_is_sent_and_the_quiz_is_done_for_the_day()
		{
			using (Game game = Game.Returning())
			{
				game.Click("LivingRoomSceneUI/Btns/e_5");
				game.Show(eUI.MainRoomSceneUI);
				game.Click("MainRoomSceneUI/QuizBtn");
				game.Show(eUI.QuizUI);
				// Waits for the question layer before answering with NoBtn.
				Assert.True(game.Until(() => game.Find("QuizUI/Panel/Root/Layer3").activeInHierarchy));
				game.Click("QuizUI/Panel/Root/Layer3/NoBtn");
				game.Show(eUI.QuizResultUI);
				Assert.True(game.Until(() => game.Find("QuizResultUI/Root/Table").activeInHierarchy), Player.Shell.Show());
				// Both the server flag and the client's IsFinishedQuiz must agree that the quiz is
				// done for the day.
				Assert.True(Me().QuizFinished);
				Assert.True(Framework.ins.GetMy().IsFinishedQuiz());
				game.Click("QuizResultUI/Root/OkBtn");
				Assert.False(game.Visible(eUI.QuizResultUI));
				// After OK, neither the result screen nor a network wait screen may remain.
				Assert.False(game.Visible(eUI.NetWaitUI));
			}
		}

		[Fact]
		public void J46_run_game_spends_a_heart_scores_its_pick_ups_and_submits_the_score()
		{
			// No best yet (-1), so the submitted score shows on the server.
			GameServer.Account me = null;
			// The account is captured so the second session can log into the same player with
			// Game.Login.
			using (Game game = Game.Returning(a => { me = a; a.RunBest = -1; }))
			{
				game.Click("LivingRoomSceneUI/Btns/e_6");
				game.Show(eUI.WorldMapSceneUI);
				game.Click("WorldMapSceneUI/MiniGameBtn");
				game.Show(eUI.MiniGameHelpBoxUI);
				game.Click("MiniGameHelpBoxUI/Panel/CloseBtn");
				game.Click("MiniGameIntroSceneUI/StartBtn");
				game.Show(eUI.RunGameLeaderBoardUI);
				Assert.True(game.Until(() => game.Label("RunGameLeaderBoardUI/MyInfo/MyData/Name") == Me().Nick));
				// The run tutorial step is already at its end value, so the second login skips the
				// help box.
				Assert.Equal(define.eTutoStep.NUM_OF_TUTOSTEP, Framework.ins.GetMy().GetTutoStep());
				game.Click("RunGameLeaderBoardUI/Right_Layer/StartBtn");
				game.Show(eUI.RunGameStageUI);
				// Starting the stage spends one heart, which leaves 4 on the server.
				Assert.Equal(4, Me().RunHearts);
				Assert.True(game.Until(() => game.Find("RunGameStageUI/Stage_exp/ScreenBtn").activeInHierarchy));
				// The coin count before the run, so the run's pick-ups can be checked as an exact
				// increase.
				int coin = Me().Coin;
				game.Click("RunGameStageUI/Stage_exp/ScreenBtn");
				// The runner never jumps: it runs into the two coins of each of the first three stretches
				// (10 points each) and into the third one's trap, which ends the run; the runner adds 5 %.
				Assert.True(game.Until(() => game.Visible(eUI.RunGameResultUI), 120), Player.Shell.Show());
				game.Wait(2);
				// Six coins at 10 points each give 60, and 60 × 1.05 = 63. Each picked coin also
				// pays one game coin, hence 6.
				Assert.Equal("63", game.Label("RunGameResultUI/Panel/TotalScore"));
				Assert.Equal("6", game.Label("RunGameResultUI/Panel/TotalCoin"));
				// The server's best moves from -1 to 63, and its coins rise by exactly 6.
				Assert.True(game.Until(() => Me().RunBest == 63 && Me().Coin == coin + 6));
				game.Wait(2);
				game.Click("RunGameResultUI/Panel/SubmitBtn");
				game.Show(eUI.RunGameLeaderBoardUI);
				Assert.False(game.Visible(eUI.RunGameStageUI));
			}
			// The next login, past the run tutorial, shows the hearts left from the run (10 s of frames
			// can't run the client's own 600 s timer).
			using (Game game = Game.Login(me))
			{
				game.Click("LivingRoomSceneUI/Btns/e_6");
				game.Show(eUI.WorldMapSceneUI);
				game.Click("WorldMapSceneUI/MiniGameBtn");
				game.Click("MiniGameIntroSceneUI/StartBtn");
				game.Show(eUI.RunGameLeaderBoardUI);
				// Heart _4's foreground is shown and _5's is hidden, so four hearts are displayed,
				// matching RunHearts after the run.
				Assert.True(game.Until(() => game.Find("RunGameLeaderBoardUI/Top_Layer/lifegauge/_4/Foreground").activeSelf
					&& !game.Find("RunGameLeaderBoardUI/Top_Layer/lifegauge/_5/Foreground").activeSelf, 10), Player.Shell.Show());
			}
		}

		[Fact]
		public void J46_a_second_run_in_the_session_starts_with_the_same_maximum_hp()
		{
			// RunTuto at the end value means no help box appears before the leaderboard.
			using (Game game = Game.Returning(a => a.RunTuto = (int)define.eTutoStep.NUM_OF_TUTOSTEP))
			{
				game.Click("LivingRoomSceneUI/Btns/e_6");
				game.Show(eUI.WorldMapSceneUI);
				game.Click("WorldMapSceneUI/MiniGameBtn");
				game.Click("MiniGameIntroSceneUI/StartBtn");
				game.Show(eUI.RunGameLeaderBoardUI);
				// The runner never jumps, so both runs take the same hits and end in the same trap (J46);
				// the HP gauge is left where the last drop put it.
				float[] fill = new float[2];
				for (int i = 0; i < 2; ++i)
				{
					Assert.True(game.Until(() => game.Label("RunGameLeaderBoardUI/MyInfo/MyData/Name") == Me().Nick));
					game.Click("RunGameLeaderBoardUI/Right_Layer/StartBtn");
					game.Show(eUI.RunGameStageUI);
					Assert.True(game.Until(() => game.Visible(eUI.RunGameResultUI), 120), Player.Shell.Show());
					// The gauge fill is read once the result screen shows, so both runs are
					// sampled at the same point.
					fill[i] = game.Find("RunGameStageUI/HPgauge").GetComponent<UISprite>().fillAmount;
					game.Wait(3);
					game.Click("RunGameResultUI/Panel/SubmitBtn");
					game.Show(eUI.RunGameLeaderBoardUI);
				}
				// Equal fills after identical runs mean the second run started from the same
				// maximum HP.
				Assert.Equal(fill[0], fill[1]);
			}
		}

		/// <summary>
		/// Expects the alert to show exactly this text, presses its OK and checks that the alert is
		/// gone.
		/// </summary>
		static void Refused(Game game, string text)
		{
			game.Show(eUI.AlertMsgBoxUI);
			Assert.Equal(text, game.Label("AlertMsgBoxUI/Panel/Msg"));
			game.Click("AlertMsgBoxUI/Panel/One/OkBtn");
			Assert.False(game.Visible(eUI.AlertMsgBoxUI));
		}

		[Fact]
		public void J41_J46_too_few_coins_or_no_hearts_are_refused_before_the_server_is_asked()
		{
			try
			{
				// 99999 coins is one short of the 100000 that J41 joins with. Zero hearts covers
				// the run game's refusal in the same session.
				using (Game game = AtContest(0, a => { a.Coin = 99999; a.RunHearts = 0; }))
				{
					XmlText text = Framework.ins.GetText().m_Text;
					ToStadium(game);
					game.Show(eUI.Contest1JoinUI);
					game.Click("Contest1JoinUI/JoinBtn");
					Refused(game, text.LACK_COIN);
					// ContestCoin stays at -1, so no entry reached the server.
					Assert.Equal(-1, Me().ContestCoin);
					game.Click("Contest1JoinUI/CloseBtn");
					game.Show(eUI.WorldMapSceneUI);

					game.Click("WorldMapSceneUI/MiniGameBtn");
					game.Show(eUI.MiniGameHelpBoxUI);
					game.Click("MiniGameHelpBoxUI/Panel/CloseBtn");
					game.Click("MiniGameIntroSceneUI/StartBtn");
					game.Show(eUI.RunGameLeaderBoardUI);
					// The first heart's foreground is hidden, so the gauge shows zero hearts
					// before start is pressed.
					Assert.True(game.Until(() => !game.Find("RunGameLeaderBoardUI/Top_Layer/lifegauge/_1/Foreground").activeInHierarchy));
					game.Click("RunGameLeaderBoardUI/Right_Layer/StartBtn");
					Refused(game, text.MINIGAME_INVALID);
					// Waits a second so a stage that opened late would still be caught, then
					// checks the stage is absent and the hearts unchanged.
					game.Wait(1);
					Assert.False(game.Visible(eUI.RunGameStageUI));
					Assert.Equal(0, Me().RunHearts);
				}
			}
			finally { EndContest(); }
		}

		[Fact]
		public void J47_frame_ranks_list_each_category_from_the_top()
		{
			// 100000 show-off wins put this player first in the show-off ranking.
			using (Game game = Game.Returning(a => a.ShowWin = 100000))
			{
				game.Click("LivingRoomSceneUI/Btns/e_6");
				game.Show(eUI.WorldMapSceneUI);
				game.Click("WorldMapSceneUI/HistoryBtn");
				game.Show(eUI.FrameRankUI);
				game.Click("FrameRankUI/Panel/ABtn");
				game.Show(eUI.FrameRankAUI);
				game.Click("FrameRankAUI/Tabs/e_2");
				// Tab e_2's subject must be SHOWOFF_KING before the rank checks run.
				Assert.True(game.Until(() => game.Label("FrameRankAUI/TopLayer/Subject") == Framework.ins.GetText().m_Text.SHOWOFF_KING));
				Assert.True(game.Until(() => game.Label("FrameRankAUI/MyNo") == "1"), Player.Shell.Show());
				Assert.Equal("1", game.Label("FrameRankAUI/ScrollView/Table/e_0/No"));
				// StartsWith is used because the name label holds the nickname followed by more
				// text.
				Assert.StartsWith(Me().Nick, game.Label("FrameRankAUI/ScrollView/Table/e_0/Name"));
				game.Click("FrameRankAUI/CloseBtn");
				Assert.False(game.Visible(eUI.FrameRankAUI));
			}
		}
	}
}
