/*
 * Stand-in for Windows' user32, which these machines lack: only the two functions that Principal
 * imports to let its borderless window be dragged by the top bar. Each answers as Windows does,
 * but nothing here moves the window (Xvfb has no window manager to do it).
 * Built and mapped for Mono by stubs/User32/montar.sh.
 */

/* BOOL ReleaseCapture(void): nonzero on success. */
int ReleaseCapture(void)
{
    return 1;
}

/* LRESULT SendMessage(HWND, UINT, WPARAM, LPARAM): WM_SYSCOMMAND answers 0 once handled. */
long SendMessage(void *hwnd, unsigned int wmsg, unsigned long wparam, long lparam)
{
    return 0;
}
