/* Stand-in for the Windows API mpr.dll on Linux (not the real one): no drive letter is mapped
   here, so WNetGetConnection answers that the name is not connected and leaves the remote name
   empty. */
#define ERROR_NOT_CONNECTED 2250

int WNetGetConnection(const char *localName, char *remoteName, int *remoteSize)
{
	if (remoteName != 0 && remoteSize != 0 && *remoteSize > 0)
		remoteName[0] = 0;
	return ERROR_NOT_CONNECTED;
}
