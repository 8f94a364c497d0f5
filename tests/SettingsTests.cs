/*
 * Uses the same command-driven Game to check saved volumes and quality level, the English language
 * switch, the event log and its saved file, analytics and Metrix output, the two on-screen log
 * panels and the message list. It also runs a minute of game time to show the effects keep
 * running. Most checks read either the text returned by a "show" command or fields on components
 * fetched with Get.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Settings, language, event log, analytics, on-screen log and effects.</summary>
public class SettingsTests
{
    [Fact]
    public void SavedVolumesAreBackAfterARestartOnTheMusicAndTheReporter()
    {
        using (var game = new Game())
        {
            game.Do("wait 10", "set SettingController.MenuSoundSlider.value 0.8", "set SettingController.reporterSlide.value 0.4",
                "SettingController.SaveSetting", "GameController.ChangeQuality 1");
            // The quality level is checked before the restart because it is set directly rather
            // than through SaveSetting.
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            game.Restart();
            // SetSetting is called after the restart so the saved values are loaded into the
            // sliders and audio sources before they are read.
            game.Do("wait 10", "SettingController.SetSetting");
            var settings = game.Get<SettingController>();
            // The last argument compares floats to three decimal places, so 0.8 matches despite
            // rounding in storage.
            Assert.Equal(0.8f, settings.MenuSoundSlider.value, 3);
            Assert.Equal(0.8f, game.Get<SoundManager>().GetComponent<AudioSource>().volume, 3);
            Assert.Equal(0.4f, game.Get<ReporterContrloer>().GetComponent<AudioSource>().volume, 3);
            // Switching to menu music must keep the saved menu volume on the switched source.
            game.Do("SoundManager.ChaneToMenu");
            Assert.Equal(0.8f, game.Get<SoundManager>().AS.volume, 3);
        }
    }

    [Fact]
    public void SwitchingToEnglishSetsTheTextsTheBarSpritesAndTheGamesLanguage()
    {
        using (var game = new Game())
        {
            string shown = game.Do("wait 10", "LanguegaManager.ChangeToEn", "show LanguegaManager");
            Assert.Contains("AllMainMenuTxt[0]: \"Play\"", shown);
            Assert.Contains("AllMainMenuTxt[4]: \"Events\"", shown);
            Assert.Equal(LocalDataCtrl.Lang.EN, game.Data.NowLanguage);
            Assert.Equal("DownBtnEn2", game.Get<DownBtn>().MyIm.sprite.name);
        }
    }

    [Fact]
    public void AnEventRowIsMadeAndTheLogIsSavedAndTheTabIsLockedBelowStep8()
    {
        using (var game = new Game())
        {
            game.Do("wait 10", "PlayerEvents.CreatEvent Victory 2024-05-15T10:20:30", "PlayerEvents.Save");
            // The date 2024-05-15 is shown as "2024/5/15", with year first and no zero padding on
            // month or day.
            Assert.Contains("Root: \"Victory\" \"10:20:30\" \"2024/5/15\"", game.Do("show PlayerEvents"));
            Assert.Equal(3, game.Get<PlayerEvents>().AllData.Count);
            Assert.Contains("\"Caption\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "EventData.txt")));
            Assert.Contains("EventObj (inactive)", game.Do("open EventController", "show EventController"));
            // After the onboarding level is set to 8, the panel is hidden and opened again so the
            // lock is checked once more against the new value.
            PlayerPrefs.SetInt("OnBoardingLevel", 8);
            Assert.Contains("LockPanel (inactive)", game.Do("hide EventController", "open EventController", "show EventController"));
        }
    }

    [Fact]
    public void AnalyticsReportsAndMetrixCallbacksReachTheirSdks()
    {
        using (var game = new Game())
        {
            Assert.Contains("[analytics] design Purchase:EnterShop", game.Do("wait 10", "GameAnalyticsManager.PurchaseEnterShop"));
            Assert.Contains("[metrix] user id Rostam", game.Do("MetrixMessageHandler.OnReceiveUserIdListener Rostam"));
        }
    }

    [Fact]
    public void AddLogFillsTheFirstPanelThenTheSecondAndAddMsgAddsAMessage()
    {
        using (var game = new Game())
        {
            game.Do("wait 10");
            // Fifty lines are enough to overflow the first panel. Each line is stored with a
            // leading underscore, line0 stays in the first panel, and line49 lands in the second.
            for (int i = 0; i < 50; i++) game.Do("Logger.AddLog line" + i);
            var log = game.Get<Logger>();
            Assert.StartsWith("_line0", log.ErrorText1.text);
            Assert.DoesNotContain("line49", log.ErrorText1.text);
            Assert.Contains("_line49", log.ErrorText2.text);
            Assert.Contains("Root: \"Hello\"", game.Do("open MessageContrlloer", "MessageContrlloer.AddMsg Hello", "show MessageContrlloer"));
            // Adding a message also turns on the alarm indicator.
            Assert.True(game.Get<MessageContrlloer>().AlarmObj.activeSelf);
        }
    }

    [Fact]
    public void TheEffectsRunAMinuteOfGameTimeWithoutAnError()
    {
        using (var game = new Game())
        {
            game.Do("wait 60");
            // A nonzero yaw after the wait shows the rotation kept advancing over game time.
            Assert.NotEqual(0f, game.Get<Rotate>().transform.eulerAngles.y);
        }
    }
}
