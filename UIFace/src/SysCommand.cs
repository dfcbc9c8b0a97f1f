namespace UIFace
{
    /// <summary>
    /// Window commands for the shell's window, with Windows' WM_SYSCOMMAND values.
    /// </summary>
    public enum SysCommand
    {
        SC_CLOSE = 0xF060,
        SC_MAXIMIZE = 0xF030,
        SC_MINIMIZE = 0xF020,
        SC_RESTORE = 0xF120
    }
}
