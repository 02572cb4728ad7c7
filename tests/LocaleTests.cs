/*
 * Checks which offered locale TryResolve picks for a wanted one, parsing tags written with hyphens
 * or underscores and in any case.
 */
using System.Collections.Generic;
using evbenia.Helpers.Localization;
using Xunit;

public class LocaleTests
{
    private static readonly List<Locale> Offered = new List<Locale>
    {
        Locale.Parse("zh-Hans-TW"),
        Locale.Parse("zh_Hant_HK"),
        Locale.Parse("en-US")
    };

    /// <summary>
    /// A matching script beats a matching region and case is ignored. A language with no offer
    /// gives false and a null result.
    /// </summary>
    [Theory]
    [InlineData("zh-Hant-CN", "zh-Hant-HK")]
    [InlineData("zh-TW", "zh-Hans-TW")]
    [InlineData("EN-us", "en-US")]
    [InlineData("de-DE", null)]
    public void ResolvesToTheBestMatchOfTheSameLanguage(string wanted, string expected)
    {
        bool found = LocaleUtility.TryResolve(Locale.Parse(wanted), Offered, out Locale best);

        Assert.Equal(expected != null, found);
        Assert.Equal(expected, best?.ToString());
    }
}
