namespace BlockShooterDX
{
    /// <summary>
    /// The ten background image slots of ContentLoader.GetGameBackgroundImageHandle, by number.
    /// </summary>
    public enum GameBackgroundImageNames
    {
        BackgroundZero,
        BackgroundOne,
        BackgroundTwo,
        BackgroundThree,
        BackgroundFour,
        BackgroundFive,
        BackgroundSix,
        BackgroundSeven,
        BackgroundEight,
        BackgroundNine
    }
}
