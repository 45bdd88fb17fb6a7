/* Stand-in for Otherlib\PMUpdate.dll (the maker's update and bug-report client): the update check finds no update, a bug report is accepted. */

/* Strings arrive as UTF-16 (CharSet.Unicode); a BOOL is 4 bytes. 0 would mean the updater failed to start. */
int NotifyUpdate(int msgHandle, const unsigned short *softId, const unsigned short *areaId, const unsigned short *appPath,
                 int ver1, int ver2, int ver3, int ver4, int ver5, int isAuto)
{
    return 1;
}

int SubmitBugFile(int msgHandle, char *softId, char *areaId, char *lockCode, char *softVersion, char *logFile, char *catchScreenFile)
{
    return 1;
}
