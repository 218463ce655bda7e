/* Stand-in for user32.dll (Windows only): the game window and key input.
   The window titled "Train Simulator" exists while <plugins>/StandInLoco.txt exists. It is the
   foreground window unless that file has a line "#background"; a line "#window L T R B" gives its
   rectangle (default 0 0 1024 768). SendInput appends each key event to <plugins>/StandInKeys.txt
   as "down|up <scan code in hex>", with E0 in front of extended keys. */
#include "standin.h"
#include <stdint.h>

#define GAME_WINDOW ((void *)0x5453)

struct rect { int32_t left, top, right, bottom; };
struct keybdinput { uint16_t vk, scan; uint32_t flags, time; void *extra; };
struct input { uint32_t type; struct keybdinput ki; uint32_t pad1, pad2; };

static int game_setting(const char *name, char *value, size_t size)
{
    char path[4096], line[512];
    int running = 0, found = 0;
    FILE *f;
    plugins_file(path, sizeof path, "StandInLoco.txt");
    f = fopen(path, "r");
    if (!f) return 0;
    running = 1;
    while (fgets(line, sizeof line, f)) {
        size_t n = strlen(name);
        if (name && line[0] == '#' && strncmp(line + 1, name, n) == 0) {
            line[strcspn(line, "\r\n")] = 0;
            snprintf(value, size, "%s", line + 1 + n);
            found = 1;
        }
    }
    fclose(f);
    return running + found;
}

void *FindWindow(const char *cls, const char *title)
{
    char v[8];
    (void)cls;
    if (title && strcmp(title, "Train Simulator") == 0 && game_setting("window", v, sizeof v))
        return GAME_WINDOW;
    return 0;
}

void *GetForegroundWindow(void)
{
    char v[8];
    int state = game_setting("background", v, sizeof v);
    return state == 1 ? GAME_WINDOW : 0;
}

int GetWindowRect(void *window, struct rect *r)
{
    char v[128];
    r->left = 0; r->top = 0; r->right = 1024; r->bottom = 768;
    if (window == GAME_WINDOW && game_setting("window", v, sizeof v) == 2)
        sscanf(v, "%d %d %d %d", &r->left, &r->top, &r->right, &r->bottom);
    return 1;
}

int IsIconic(void *window) { (void)window; return 0; }
int ShowWindow(void *window, int show) { (void)window; (void)show; return 1; }
int SetForegroundWindow(void *window) { (void)window; return 1; }
uint32_t GetWindowLong(void *window, int index) { (void)window; (void)index; return 0; }
int SetWindowLong(void *window, int index, void *value) { (void)window; (void)index; (void)value; return 0; }
int SetLayeredWindowAttributes(void *window, uint32_t key, uint8_t alpha, uint32_t flags) { (void)window; (void)key; (void)alpha; (void)flags; return 1; }
int RegisterHotKey(void *window, int id, int modifiers, int vk) { (void)window; (void)id; (void)modifiers; (void)vk; return 1; }
int UnregisterHotKey(void *window, int id) { (void)window; (void)id; return 1; }
int GetScrollPos(void *window, int bar) { (void)window; (void)bar; return 0; }
int SetScrollPos(void *window, int bar, int pos, int redraw) { (void)window; (void)bar; (void)pos; (void)redraw; return 0; }
int PostMessageA(void *window, int msg, int wparam, int lparam) { (void)window; (void)msg; (void)wparam; (void)lparam; return 1; }

/* Virtual key to set-1 scan code, as Windows gives for a UK keyboard (MAPVK_VK_TO_VSC). */
uint32_t MapVirtualKey(uint32_t vk, uint32_t type)
{
    static const uint8_t letters[26] = { 0x1E, 0x30, 0x2E, 0x20, 0x12, 0x21, 0x22, 0x23, 0x17, 0x24, 0x25, 0x26, 0x32,
                                         0x31, 0x18, 0x19, 0x10, 0x13, 0x1F, 0x14, 0x16, 0x2F, 0x11, 0x2D, 0x15, 0x2C };
    static const uint8_t digits[10] = { 0x0B, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A };
    static const uint8_t numpad[10] = { 0x52, 0x4F, 0x50, 0x51, 0x4B, 0x4C, 0x4D, 0x47, 0x48, 0x49 };
    static const uint16_t table[][2] = {
        {0x08, 0x0E}, {0x09, 0x0F}, {0x0D, 0x1C}, {0x13, 0x45}, {0x14, 0x3A}, {0x1B, 0x01}, {0x20, 0x39},
        {0x21, 0x49}, {0x22, 0x51}, {0x23, 0x4F}, {0x24, 0x47}, {0x25, 0x4B}, {0x26, 0x48}, {0x27, 0x4D},
        {0x28, 0x50}, {0x2D, 0x52}, {0x2E, 0x53}, {0x5B, 0x5B}, {0x5C, 0x5C}, {0x5D, 0x5D}, {0x6A, 0x37},
        {0x6B, 0x4E}, {0x6D, 0x4A}, {0x6E, 0x53}, {0x6F, 0x35}, {0x7A, 0x57}, {0x7B, 0x58}, {0x7C, 0x64},
        {0x7D, 0x65}, {0x7E, 0x66}, {0x90, 0x45}, {0x91, 0x46}, {0xA0, 0x2A}, {0xA1, 0x36}, {0xA2, 0x1D},
        {0xA3, 0x1D}, {0xA4, 0x38}, {0xA5, 0x38}, {0xBA, 0x27}, {0xBB, 0x0D}, {0xBC, 0x33}, {0xBD, 0x0C},
        {0xBE, 0x34}, {0xBF, 0x35}, {0xC0, 0x28}, {0xDB, 0x1A}, {0xDC, 0x56}, {0xDD, 0x1B}, {0xDF, 0x29}};
    size_t i;
    if (type != 0) return 0;
    if (vk >= 'A' && vk <= 'Z') return letters[vk - 'A'];
    if (vk >= '0' && vk <= '9') return digits[vk - '0'];
    if (vk >= 0x60 && vk <= 0x69) return numpad[vk - 0x60];
    if (vk >= 0x70 && vk <= 0x79) return 0x3B + (vk - 0x70);
    for (i = 0; i < sizeof table / sizeof table[0]; i++)
        if (table[i][0] == vk) return table[i][1];
    return 0;
}

uint32_t SendInput(uint32_t count, struct input *inputs, int size)
{
    char path[4096];
    uint32_t i;
    FILE *f;
    (void)size;
    plugins_file(path, sizeof path, "StandInKeys.txt");
    f = fopen(path, "a");
    if (!f) return 0;
    for (i = 0; i < count; i++) {
        uint32_t flags = inputs[i].ki.flags;
        fprintf(f, "%s %s%02X\n", (flags & 2) ? "up" : "down", (flags & 1) ? "E0" : "", inputs[i].ki.scan);
    }
    fclose(f);
    return count;
}
