/* Stand-in for the Windows API user32.dll on Linux (not the real one): there is no CAD window
   here to own the form, so SetWindowLong changes nothing and answers 0. */
void *SetWindowLong(void *hWnd, int nIndex, int dwNewLong)
{
	return 0;
}
