/* Shared by the native stand-ins: where the stand-in game keeps its files. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* The plugins folder the program handed to SetDllDirectory (or RAILWORKS_PLUGINS), '/' separated. */
static void plugins_file(char *out, size_t size, const char *name)
{
    const char *dir = getenv("RAILWORKS_PLUGINS");
    snprintf(out, size, "%s/%s", dir ? dir : ".", name);
}
