/* Stand-in for dwmapi.dll (Windows only): there is no glass frame to extend. */
void DwmExtendFrameIntoClientArea(void *window, void *margins)
{
    (void)window; (void)margins;
}
