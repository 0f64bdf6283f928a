namespace NextTube.XF.Enums
{
    /// <summary>
    /// Whether the phone gave a position, or why it did not.
    /// </summary>
    public enum LocationStatus
    {
        Available,
        PermissionDenied,
        Disabled,
        Unavailable
    }
}
