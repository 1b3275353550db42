/*
 * Checks which language the menu texts take: from the machine's UI culture when the menu loads,
 * and from ChangeLangueage with a language name, including Arabic's right-to-left flag, font,
 * digits and alignment. GetText of an unknown id must give an empty string.
 */
using System;
using System.Globalization;
using TMPro;
using Xunit;

public class LanguageTests : Game
{
    /// <summary>
    /// The culture is set only while the menu loads; finally restores it even if loading throws, so
    /// no later test runs under it.
    /// </summary>
    static TextManagerMenu Wake(string culture)
    {
        CultureInfo was = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try { return LoadMenu().texts; }
        finally { CultureInfo.CurrentUICulture = was; }
    }

    [Theory]
    [InlineData("de-DE", "Anleitung", "Ja")]
    [InlineData("ja-JP", "Instructions", "Yes")]
    [InlineData("", "Instructions", "Yes")]
    public void Menu_wakes_in_the_machines_language_or_english(string culture, string instructions, string yes)
    {
        // de-DE gives German, while ja-JP and the invariant culture fall back to English.
        TextManagerMenu t = Wake(culture);
        Assert.Equal((instructions, instructions, yes), (t.headInstructions.text, t.buttonOptions.text, t.buttonYes.text));
        foreach (TextMeshProUGUI label in new[] { t.headParentalLock, t.headAbout, t.headOptions, t.buttonAbout, t.quitText, t.buttonNo })
            Assert.False(string.IsNullOrEmpty(label.text));
        Assert.Equal(("6", "12", "24"), (t.btn1.text, t.btn2.text, t.btn3.text));
        Assert.False(t.headAbout.isRightToLeftText);
        Assert.Same(t.standardF, t.headAbout.font);
        Assert.Equal(TextAlignmentOptions.Center, t.buttonYes.alignment);
        // The version line is the VERSION_CODE text plus 1.0.1, and the instructions hold real
        // line breaks, not a backslash followed by n.
        Assert.Equal(LocalizationManager.i.GetText(LString.VERSION_CODE) + " 1.0.1", t.aboutVersionTxt.text);
        Assert.Contains(Environment.NewLine, t.instructionText.text);
        Assert.DoesNotContain(@"\n", t.instructionText.text);
    }

    [Fact]
    public void ChangeLangueage_puts_each_mapped_language_in_and_falls_back_to_english()
    {
        TextManagerMenu t = Wake("en-US");
        // Each listed name gives its own Yes; an unmapped name such as Klingon gives the English
        // one.
        foreach (var (language, yes) in new[] { ("German", "Ja"), ("French", "Oui"), ("Spanish", "Sí"), ("Portuguese", "Sim"), ("Italian", "Sì"), ("Klingon", "Yes") })
        {
            t.ChangeLangueage(language);
            Assert.Equal(yes, t.buttonYes.text);
        }

        // Arabic switches the labels to right-to-left with arabicF, writes 6, 12 and 24 in
        // Arabic-Indic digits and aligns Yes on the baseline.
        t.ChangeLangueage("Arabic");
        Assert.Equal("نعم", t.buttonYes.text);
        foreach (TextMeshProUGUI label in new[] { t.headParentalLock, t.headInstructions, t.instructionText, t.aboutVersionTxt, t.quitText, t.buttonNo, t.parentalLockQuestion })
            Assert.True(label.isRightToLeftText && label.font == t.arabicF);
        Assert.Equal(("٦", "١٢", "٢٤"), (t.btn1.text, t.btn2.text, t.btn3.text));
        Assert.Same(t.arabicF, t.btn3.font);
        Assert.Equal(TextAlignmentOptions.Baseline, t.buttonYes.alignment);
    }

    [Fact]
    public void GetText_of_an_unknown_id_is_empty()
    {
        LocalizationManager.i.init("English");
        Assert.Equal("", LocalizationManager.i.GetText("NO_SUCH_ID"));
        Assert.Equal("Yes", LocalizationManager.i.GetText(LString.YES));
    }
}
