/*
 * xUnit tests that drive the game's text features through the Engine and Scene helpers. They cover
 * the language picked from the UI culture or a saved preference, LanguageSwitcher labels, fonts,
 * number, time and name formatting, icon sprites, and curved text layout. Most tests open a scene,
 * run scripted commands through Scene.Run, then check label text or sprite names. CurrentUICulture
 * and PlayerPrefs are shared state, so a test that changes them sets them up itself.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Texts, languages, fonts, formatting and the small labels and icons.
public class TextTests
{
    [Theory]
    [InlineData("zh-TW", null, "Chinese")]
    [InlineData("en-US", null, "English")]
    [InlineData("en-US", "Dutch", "Dutch")]
    public void SystemOrSavedLanguageIsChosenAndKept(string culture, string saved, string language)
    {
        // The culture is process-wide, so it is saved here and put back in finally, whether the
        // assertions pass or throw.
        CultureInfo before = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            Engine.Reset();
            // The GUID in "N" format makes the data folder unique to each case.
            Engine.DataPath = Path.Combine(Path.GetTempPath(), "island-" + Guid.NewGuid().ToString("N"));
            // With no saved value, Init falls back to the culture: zh-TW gives Chinese and en-US
            // gives English. A saved "Dutch" under en-US wins over the culture.
            if (saved != null) PlayerPrefs.SetString("DISPLAY_LANGUAGE", saved);
            new GameText().Init();
            Assert.Equal(language, GameText.GetLanguage());
            // kept, so the text database loaded is the one for that language
            Assert.Equal(language, PlayerPrefs.GetString("DISPLAY_LANGUAGE"));
        }
        finally
        {
            CultureInfo.CurrentUICulture = before;
        }
    }

    /// <summary>
    /// Adds the text component first and then the LanguageSwitcher on the same object, and returns
    /// only the text component. Callers reach the switcher through GetComponent.
    /// </summary>
    private static T Label<T>(LanguageSwitcher.LabelType type, int id) where T : Component
    {
        GameObject label = new GameObject(typeof(T).Name);
        T text = label.AddComponent<T>();
        LanguageSwitcher switcher = label.AddComponent<LanguageSwitcher>();
        switcher.labelType = type;
        switcher.Label_Id = id;
        return text;
    }

    [Fact]
    public void LanguageSwitchersFillTheirLabelsAndRefreshAfterALanguageChange()
    {
        Scene.Open();
        Text text = Label<Text>(LanguageSwitcher.LabelType.TextKey_Key, 5030);
        TMPro.TextMeshPro tmp = Label<TMPro.TextMeshPro>(LanguageSwitcher.LabelType.TextMeshPro_Key, 100001);
        TextMesh mesh = Label<TextMesh>(LanguageSwitcher.LabelType.TextMesh_Key, 3000);
        // The suffix turns the key's "World Ranking" into "World Ranking:".
        text.GetComponent<LanguageSwitcher>().TextBackString = ":";
        Scene.Run("wait 0.1");
        Assert.Equal(new[] { "World Ranking:", "Island Kingdom", "Info" }, new[] { text.text, tmp.text, mesh.text });
        // The labels are overwritten so that the later assertion proves RefreshAll wrote the
        // English texts back.
        text.text = "Weltrangliste";
        tmp.text = "Inselkönigreich";
        mesh.text = "Infos";
        PlayerPrefs.SetString("DISPLAY_LANGUAGE", "English");
        GameText.getInstance().initDatabase(null, null);
        Scene.Run("tap FloorBox2", "menu LangSwManager \"Find All LanguageSwitcher\"", "call LangSwManager RefreshAll");
        // AllList is expected to hold the switchers in the order the labels were created.
        Assert.Equal(new Component[] { text, tmp, mesh }.Select(l => l.GetComponent<LanguageSwitcher>()), LangSwManager.Instance.AllList);
        Assert.Equal(new[] { "World Ranking:", "Island Kingdom", "Info" }, new[] { text.text, tmp.text, mesh.text });
    }

    [Fact]
    public void MainFontAndSearchSceneFontSetTextsAndFonts()
    {
        Scene.Open();
        Assert.Equal("World Ranking", MainGame2DUI.Instance().GetRankingBox().txtTitle.txtUnity.text);
        MainFont name = UnityEngine.Object.FindObjectOfType<ActorInforBar2DUI>().txtName;
        Assert.Equal(StaticHelper.GetIslandName(), name.txtUnity.text);
        Assert.Equal("Font/" + GameText.GetLanguage(), name.txtUnity.font.name);
    }

    [Fact]
    public void FormatsValuesTimesAndNames()
    {
        Scene.Open();
        // Values below 10000 stay plain. Larger ones are scaled with a suffix: 12340 gives 12.34k
        // and 4e15 gives 4aa.
        Assert.Equal(new[] { "9999", "12.34k", "1.5m", "2B", "3T", "4aa" },
            new[] { 9999, 12340, 1.5e6, 2e9, 3e12, 4e15 }.Select(v => SciValueFormat.FormatValue(v)));
        // 12345678 is rounded to two decimals as 12.35m, while the rank variant writes a space and
        // a capital M.
        Assert.Equal(new[] { "$12,345", "$12.35m", "$2.5 M" }, new[] { FormatUtils.FormatCoins(12345), FormatUtils.FormatCoins(12345678), FormatUtils.FormatCoinsForRank(2.5e6) });
        // 3725 seconds is 1 h 2 min 5 s. TimeInMinHour shows all three parts, while secondToHrMin
        // drops the seconds.
        Assert.Equal(new[] { "02:05", "01:02:05", "1h02m", "01m" },
            new[] { FormatUtils.TimeInMinHour(125), FormatUtils.TimeInMinHour(3725), MelsatixUtils.secondToHrMin(3725), MelsatixUtils.secondToHrMin(30) });
        // The name holds a BEL control character and a surrogate-pair emoji. The expected label
        // drops both and keeps 15 characters, "SunnyIslandKing", followed by "...".
        StaticHelper.GetUserProfile().setUserDisplayName("Sunny\u0007Island\U0001F334Kingdom");
        Scene.Run("call ActorInforBar2DUI UpdateActorInforBox_Name false");
        Assert.Equal("SunnyIslandKing...", UnityEngine.Object.FindObjectOfType<ActorInforBar2DUI>().txtName.GetText());
    }

    [Fact]
    public void IconsAndSmallLabelsShowTheirSprites()
    {
        Scene.Open();
        Assert.Equal(new[] { "Sprites/Icon/ResourceType/Coins_Icon", "Sprites/Building_Icon/_1_CASTLE_0_CASTLE_0_0", "Sprites/Icon/Item/_FOOD_APPLE_0", "Sprites/Icon/Actor/AlphaActor/CUT_TREE" },
            new[] { IconLoader.GetResourceTypeIcon(1), IconLoader.GetResourceTypeIcon(2001), IconLoader.GetResourceTypeIcon(6000), IconLoader.GetActorImage(ActorSpriteAnimation.ActionType.CUT_TREE, 0) }.Select(s => s.name));
        FinishBoxReward reward = new GameObject("reward").AddComponent<FinishBoxReward>();
        reward.Setup(Item.ItemType._FOOD_APPLE_0, 3);
        Assert.Equal("x3", reward.Amount.text);
        Assert.Equal("Sprites/Icon/Item/_FOOD_APPLE_0", reward.Icon.sprite.name);
        Scene.Run("call FloorBox Clicked BUILDING", "wait 1");
        Assert.Equal("Sprites/Icon/Working/WORKING", UnityEngine.Object.FindObjectOfType<WorkingIcon>().sprWorking.sprite.name);
    }

    [Fact]
    public void CurverFontLaysTheCharactersOnAnArc()
    {
        Engine.Reset();
        CurverFont curver = new GameObject("curverFont").AddComponent<CurverFont>();
        // The MainFont goes under the template's child with its local transform kept, so
        // SearchText can find it.
        new GameObject("txtChar").AddComponent<MainFont>().transform.SetParent(curver.textCharObj.tranChild, false);
        Scene.Run("menu TextChar \"SearchText\"", "menu CurverFont \"TestCreateCurverMessage\"");
        Assert.Equal(new[] { "0", "1", "2" }, curver.textChars.Select(c => c.texts[0].GetText()));
        TextChar first = curver.textChars[0], middle = curver.textChars[1];
        // The first character sits at 80 degrees on an ellipse 10 wide and 5 high and is tilted 10
        // degrees. The middle character sits at the top with no tilt. Both are checked to 3
        // decimals.
        Assert.Equal(-10f * Mathf.Cos(Mathf.PI * 8 / 18), first.tranChild.localPosition.x, 3);
        Assert.Equal(5f * Mathf.Sin(Mathf.PI * 8 / 18), first.tranChild.localPosition.y, 3);
        Assert.Equal(10f, first.tranChild.localEulerAngles.z, 3);
        Assert.Equal(5f, middle.tranChild.localPosition.y, 3);
        Assert.Equal(0f, middle.tranChild.localEulerAngles.z, 3);
    }
}
