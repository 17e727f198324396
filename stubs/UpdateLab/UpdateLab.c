/* Stand-in for UpdateLab.dll, a native updater whose update server can't be had here.
   It checks nothing and always reports that there is no update. */
void CheckUpdateV2W(void *handle, void *checkUrl, void *basePath, void *mainProgramName,
                    void *restartProgramName, void *restartParam,
                    int forcedUpdate, int shutdownProgram, int autoComplete)
{
}

int GetUpdateStats(void)
{
    return 0;
}
