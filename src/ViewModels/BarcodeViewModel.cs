/*
 * Compares a source ingredient code with a target code and tells listeners which sound file to
 * play: one name when they match, another when they differ. The bound properties feed the
 * generated PlaySoundCommand, which raises WhatSoundSource with the chosen file name.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace IsSame.MAUI.ViewModels
{
    public partial class BarcodeViewModel : ObservableObject
    {
        [ObservableProperty]
        string sourceIngredientCode;

        [ObservableProperty]
        string sourceLotNumber;


        [ObservableProperty]
        string targetIngredientCode;

        [RelayCommand]
        void PlaySound()
        {
            // Both codes must be filled before any sound is chosen, so a half-entered pair stays
            // silent.
            if (string.IsNullOrEmpty(SourceIngredientCode) || string.IsNullOrEmpty(TargetIngredientCode))
                return;

            var soundSource = GetSoundSource(SourceIngredientCode, TargetIngredientCode);

            if (!string.IsNullOrEmpty(soundSource))
                WhatSoundSource?.Invoke(this, soundSource);
        }

        /// <summary>
        /// Subscribers receive only a non-empty file name and are left to play it.
        /// </summary>
        public event EventHandler<string> WhatSoundSource;
        private static string GetSoundSource(string sourceIngredientCode, string targetIngredientCode)
        {
            if (string.IsNullOrEmpty(sourceIngredientCode) || string.IsNullOrEmpty(targetIngredientCode))
                return null;

            // When both codes have nine or more characters, only their first nine are compared,
            // case-sensitively; for example "ABC123456-01" and "ABC123456-99" give PASS3.mp3.
            // Otherwise the whole strings must be equal, so "ABC12345" against "ABC123456" gives
            // NO.mp3.
            if (sourceIngredientCode.Length >= 9 && targetIngredientCode.Length >= 9)
                if (!sourceIngredientCode.Substring(0, 9).Equals(targetIngredientCode.Substring(0, 9)))
                    return "NO.mp3";
                else
                    return "PASS3.mp3";
            else if (sourceIngredientCode != targetIngredientCode)
                return "NO.mp3";
            else
                return "PASS3.mp3";
        }
    }
}
