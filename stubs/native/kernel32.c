/* Stand-in for kernel32.dll's SetDllDirectory (Windows only). It remembers the folder, which is the
   stand-in game's plugins folder, for the other stand-ins in RAILWORKS_PLUGINS. */
#include <stdio.h>
#include <stdlib.h>

int SetDllDirectory(const char *path)
{
    char dir[4096];
    size_t i;
    snprintf(dir, sizeof dir, "%s", path ? path : "");
    for (i = 0; dir[i]; i++)
        if (dir[i] == '\\') dir[i] = '/';
    setenv("RAILWORKS_PLUGINS", dir, 1);
    return 1;
}
