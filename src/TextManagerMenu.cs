/*
 * Localizes the menu through the LocalizationManager singleton. Awake starts it with the system
 * language and ChangeLangueage with a given one, and both then call ReloadUITexts, which rewrites
 * each assigned label. For each label, the isSetArabic result drives right-to-left layout and the
 * choice between arabicF and standardF, so a language switch changes direction, font and text
 * together. The three piece-count buttons show 6, 12 and 24, in Arabic-Indic digits when Arabic is
 * set.
 */
using UnityEngine;
using TMPro;
using System;


public class TextManagerMenu : MonoBehaviour
{
    [Header("parental lock")]
    public TextMeshProUGUI headParentalLock;
    public TextMeshProUGUI parentalLockQuestion;

    [Header("Instructions")]
    public TextMeshProUGUI headInstructions;
    public TextMeshProUGUI instructionText;

    [Header("About")]
    public TextMeshProUGUI headAbout;
    public TextMeshProUGUI aboutVersionTxt;

    [Header("Options")]
    public TextMeshProUGUI headOptions;
    public TextMeshProUGUI buttonOptions;

    public TextMeshProUGUI buttonAbout;

    [Header("Quit")]
	public TextMeshProUGUI quitText;
    public TextMeshProUGUI buttonYes;
    public TextMeshProUGUI buttonNo;

    [Header("Fonts")]
    public TMP_FontAsset standardF;
    public TMP_FontAsset arabicF;

    [Header("Pieces counts")]
    public TextMeshProUGUI btn1;
    public TextMeshProUGUI btn2;
    public TextMeshProUGUI btn3;

    /// <summary>
    /// Indexed by digit value, so arabicNumbers[d] is the Arabic-Indic glyph for digit d.
    /// </summary>
    char[] arabicNumbers = new[]
     {
     '٠', '١', '٢', '٣', '٤', '٥', '٦', '٧', '٨', '٩'
 };

    void Awake()
    {
        LocalizationManager.i.init(LocalizationManager.GetApplicationSystemLanguage().ToString());
        ReloadUITexts();
    }

    /// <summary>
    /// The language string goes straight to the localization init, and the labels are refreshed
    /// right after so none keeps text from the old language.
    /// </summary>
    public void ChangeLangueage(string language)
    {
        LocalizationManager.i.init(language);
        ReloadUITexts();
    }

    public void ReloadUITexts()
    {
        headParentalLock.isRightToLeftText = LocalizationManager.i.isSetArabic();
        headParentalLock.font = headParentalLock.isRightToLeftText ? arabicF : standardF;
        headParentalLock.text = GetString(LString.PARENT);	

        headInstructions.isRightToLeftText = LocalizationManager.i.isSetArabic();
        headInstructions.font = headInstructions.isRightToLeftText ? arabicF : standardF;
        headInstructions.text = GetString(LString.INSTRUCTIONS);

        headAbout.isRightToLeftText = LocalizationManager.i.isSetArabic();
        headAbout.font = headAbout.isRightToLeftText ? arabicF : standardF;
        headAbout.text = GetString(LString.ABOUT);

        headOptions.isRightToLeftText = LocalizationManager.i.isSetArabic();
        headOptions.font = headOptions.isRightToLeftText ? arabicF : standardF;
        headOptions.text = GetString(LString.SETTINGS);

        buttonOptions.isRightToLeftText = LocalizationManager.i.isSetArabic();
        buttonOptions.font = buttonOptions.isRightToLeftText ? arabicF : standardF;
        buttonOptions.text = GetString(LString.INSTRUCTIONS);

        buttonAbout.isRightToLeftText = LocalizationManager.i.isSetArabic();
        buttonAbout.font = buttonAbout.isRightToLeftText ? arabicF : standardF;
        buttonAbout.text = GetString(LString.ABOUT);

        quitText.isRightToLeftText = LocalizationManager.i.isSetArabic();
        quitText.font = quitText.isRightToLeftText ? arabicF : standardF;
        quitText.text = GetString(LString.REALLY_QUIT);	

        buttonYes.isRightToLeftText = LocalizationManager.i.isSetArabic();
        buttonYes.font = buttonYes.isRightToLeftText ? arabicF : standardF;
        buttonYes.text = GetString(LString.YES);

        // Only the Yes button changes alignment: baseline when right-to-left, centered otherwise.
        buttonYes.alignment = buttonYes.isRightToLeftText ? TextAlignmentOptions.Baseline : TextAlignmentOptions.Center;

        buttonNo.isRightToLeftText = LocalizationManager.i.isSetArabic();
        buttonNo.font = buttonNo.isRightToLeftText ? arabicF : standardF;
        buttonNo.text = GetString(LString.NO);	

        instructionText.isRightToLeftText = LocalizationManager.i.isSetArabic();
        instructionText.font = instructionText.isRightToLeftText ? arabicF : standardF;
        // The localized text holds a literal backslash and n pair, matched here by the verbatim
        // string, which becomes a real line break.
        instructionText.text = GetString(LString.INS_TXT).Replace(@"\n", Environment.NewLine);

        aboutVersionTxt.isRightToLeftText = LocalizationManager.i.isSetArabic();
        aboutVersionTxt.font = aboutVersionTxt.isRightToLeftText ? arabicF : standardF;
        aboutVersionTxt.text = GetString(LString.VERSION_CODE) + " 1.0.1";

        // This label gets direction and font, but its text is not changed here.
        parentalLockQuestion.isRightToLeftText = LocalizationManager.i.isSetArabic();
        parentalLockQuestion.font = parentalLockQuestion.isRightToLeftText ? arabicF : standardF;

        // The counts are written directly, not fetched through GetString: Arabic uses
        // getArabicNumber and other languages use plain ToString.
        if (LocalizationManager.i.isSetArabic())
        {
            btn1.font = arabicF;
            btn1.text = getArabicNumber(6);

            btn2.font = arabicF;
            btn2.text = getArabicNumber(12);

            btn3.font = arabicF;
            btn3.text = getArabicNumber(24);
        }
        else
        {
            btn1.font = standardF;
            btn1.text = (6).ToString();

            btn2.font = standardF;
            btn2.text = (12).ToString();

            btn3.font = standardF;
            btn3.text = (24).ToString();
        }
    }

    /// <summary>
    /// Static, so other code can fetch a localized string by key without a reference to this
    /// component. LocalizationManager.i must already be initialized.
    /// </summary>
    public static string GetString(string key)
    {
        return LocalizationManager.i.GetText(key);
    }

    /// <summary>
    /// Checks isSetArabic on its own, so it returns Latin digits when Arabic is off. Values of ten
    /// or more are built as the tens digit, then the units digit: 24 gives 24 / 10 = 2 and 24 % 10
    /// = 4, so the glyphs for 2 and 4 in that order. 6 takes the single-digit branch.
    /// </summary>
    string getArabicNumber(int val)
    {
        string retVal = null;

        if (LocalizationManager.i.isSetArabic())
        {
            if (val >= 10)
            {
                retVal = arabicNumbers[val / 10].ToString();
                retVal += arabicNumbers[val % 10].ToString();
            }
            else
            {
                retVal = arabicNumbers[val].ToString();
            }
        }
        else
            retVal = val.ToString();


        return retVal;
    }
}
