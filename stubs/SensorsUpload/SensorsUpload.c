/* Stand-in for Otherlib\SensorsUpload.dll (usage analytics upload): every call is accepted, nothing is sent. */

int DoInitSensors(const char *pWorkPath, const char *pDistinct_id, int author_mode, const char *pApp_type, const char *pApp_version, const char *pJsonParamInfo)
{
    return 1;
}

int DoCommand(const char *pCommand, const char *pCommandParam)
{
    return 1;
}

void DoReleaseSensors(void)
{
}
