/*
 * Checks how the view model chooses a sound. When both codes are set, running PlaySoundCommand
 * raises WhatSoundSource with PASS3.mp3 if the codes match by the rule shown below and NO.mp3 if
 * they don't. If either code is empty, nothing is raised.
 */
using IsSame.MAUI.ViewModels;

namespace IsSame.MAUI.Tests;

public class BarcodeViewModelTests
{
    /// <summary>
    /// Returns null when the event never fires, which is how the empty-code cases are checked.
    /// </summary>
    private static string? SoundFor(string source, string target)
    {
        var viewModel = new BarcodeViewModel { SourceIngredientCode = source, TargetIngredientCode = target };
        string? raised = null;
        viewModel.WhatSoundSource += (_, name) => raised = name;
        viewModel.PlaySoundCommand.Execute(null);
        return raised;
    }

    [Theory]
    [InlineData("123456789A", "123456789B", "PASS3.mp3")]  // the first nine characters decide
    [InlineData("123456780A", "123456789A", "NO.mp3")]
    [InlineData("12345", "12345", "PASS3.mp3")]            // shorter codes match whole
    [InlineData("12345", "123456789", "NO.mp3")]
    [InlineData("abc", "ABC", "NO.mp3")]                   // case counts
    public void PlaySound_RaisesABundledSoundByTheComparisonRule(string source, string target, string expected)
    {
        var raised = SoundFor(source, target);

        Assert.Equal(expected, raised);
        // The raised name must also be one of the app assembly's embedded resource names, because
        // the sound is looked up there by that exact name.
        Assert.Contains(raised, typeof(BarcodeViewModel).Assembly.GetManifestResourceNames());
    }

    [Theory]
    [InlineData("", "123456789")]
    [InlineData("123456789", "")]
    public void PlaySound_WithAnEmptyCode_RaisesNothing(string source, string target)
    {
        Assert.Null(SoundFor(source, target));
    }
}
