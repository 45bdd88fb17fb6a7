/* Stand-in for Otherlib\Easy.PDF.dll (a virtual PDF printer): it is set up, takes each task and is never busy; it writes no PDF (the real printer driver does). */

unsigned char InitPrinter(char *printername)
{
    return 1;
}

void AddPrinterTask(char *filename)
{
}

unsigned char CheckPrinterBusy(void)
{
    return 0;
}

void DeletePrinter(void)
{
}

void SetDefaultPrinter(char *printername)
{
}
