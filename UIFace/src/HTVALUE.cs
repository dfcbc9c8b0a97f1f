namespace UIFace
{
    /// <summary>
    /// Hit-test codes for the shell's borderless window, with Windows' WM_NCHITTEST values.
    /// </summary>
    public enum HTVALUE
    {
        HTCLIENT = 1,
        HTCAPTION = 2,
        HTLEFT = 10,
        HTRIGHT = 11,
        HTTOP = 12,
        HTTOPLEFT = 13,
        HTTOPRIGHT = 14,
        HTBOTTOM = 15,
        HTBOTTOMLEFT = 16,
        HTBOTTOMRIGHT = 17
    }
}
