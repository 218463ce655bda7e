/* Stand-in for Train Simulator's RailDriver.dll plug-in API: the running game and its loco.
   The game runs while <plugins>/StandInLoco.txt exists. Its first line is the loco name
   "Provider.:.Product.:.Engine"; each further line "Name Min Max Value" is one control, its index
   being its order in the file. Lines starting with '#' are settings for the user32 stand-in.
   The file is read again on every call; SetControllerValue writes the new value back into it. */
#include "standin.h"

#define MAX_CONTROLS 256

struct control { char name[128]; float min, max, value; };

static char loco[512];
static struct control controls[MAX_CONTROLS];
static int count;
static char extra[MAX_CONTROLS][512];
static int extras;
static char list[MAX_CONTROLS * 130];
static char last_loco[512];
static int reported;

static int load(void)
{
    char path[4096], line[512];
    FILE *f;
    plugins_file(path, sizeof path, "StandInLoco.txt");
    loco[0] = 0; count = 0; extras = 0;
    f = fopen(path, "r");
    if (!f) return 0;
    if (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        snprintf(loco, sizeof loco, "%s", line);
    }
    while (fgets(line, sizeof line, f)) {
        struct control c;
        if (line[0] == '#') {
            if (extras < MAX_CONTROLS) snprintf(extra[extras++], sizeof extra[0], "%s", line);
            continue;
        }
        if (count < MAX_CONTROLS && sscanf(line, "%127s %f %f %f", c.name, &c.min, &c.max, &c.value) == 4)
            controls[count++] = c;
    }
    fclose(f);
    return 1;
}

static void save(void)
{
    char path[4096], temp[4200];
    FILE *f;
    int i;
    plugins_file(path, sizeof path, "StandInLoco.txt");
    snprintf(temp, sizeof temp, "%s.new", path);
    f = fopen(temp, "w");
    if (!f) return;
    fprintf(f, "%s\n", loco);
    for (i = 0; i < count; i++)
        fprintf(f, "%s %g %g %g\n", controls[i].name, controls[i].min, controls[i].max, controls[i].value);
    for (i = 0; i < extras; i++)
        fputs(extra[i], f);
    fclose(f);
    rename(temp, path);
}

const char *GetLocoName(void)
{
    load();
    return loco;
}

void SetRailDriverConnected(int connected)
{
    (void)connected;
}

void SetLocoName(const char *name)
{
    (void)name;
}

/* True once after the loco name changed. */
int GetRailSimLocoChanged(void)
{
    load();
    if (strcmp(loco, last_loco) != 0 || !reported) {
        snprintf(last_loco, sizeof last_loco, "%s", loco);
        reported = 1;
        return 1;
    }
    return 0;
}

const char *GetControllerList(void)
{
    int i;
    list[0] = 0;
    if (!load()) return list;
    for (i = 0; i < count; i++) {
        if (i) strcat(list, "::");
        strcat(list, controls[i].name);
    }
    return list;
}

/* Mode 0 is the current value, 1 the minimum, 2 the maximum. */
float GetControllerValue(int index, int mode)
{
    if (!load() || index < 0 || index >= count) return 0;
    return mode == 1 ? controls[index].min : mode == 2 ? controls[index].max : controls[index].value;
}

float GetCurrentControllerValue(int index)
{
    return GetControllerValue(index, 0);
}

void SetControllerValue(int index, float value)
{
    if (!load() || index < 0 || index >= count) return;
    controls[index].value = value;
    save();
}
