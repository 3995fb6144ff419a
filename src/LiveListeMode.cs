namespace LogAnalyzer
{
    /// <summary>
    /// The live-listen mode of Settings, stored as its int. No code names a member yet.
    /// </summary>
    public enum LiveListeMode
    {
    }
}
