/* Stand-in for Otherlib\PMZLCAD.dll (drives AutoCAD): answers as when no AutoCAD is installed, nothing opens and no image is caught. */

/* Strings arrive as UTF-16 (CharSet.Unicode); a BOOL is 4 bytes. -1: no drawing opened. */
int OpenDwg(const unsigned short *fdwgFile, const unsigned short *appOleId)
{
    return -1;
}

int NewDwg(const unsigned short *fdwgFile, const unsigned short *appOleId)
{
    return -1;
}

int CatchImage(const unsigned short *wfmgFile)
{
    return 0;
}

int CloseCad(void)
{
    return 0;
}
