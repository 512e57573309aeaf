/* Stand-in for the Windows user32 calls that the game makes through DllImport:
   answered as on a desktop where no window has the game's caption. */
#include <stdint.h>
intptr_t FindWindow(const void *cls, const void *name) { return 0; }
int ShowWindowAsync(intptr_t wnd, int cmd) { return 0; }
int ShowWindow(intptr_t wnd, int cmd) { return 0; }
int SetWindowLong(intptr_t wnd, int index, int value) { return 0; }
int GetWindowLong(intptr_t wnd, int index) { return 0; }
int DrawMenuBar(intptr_t wnd) { return 0; }
intptr_t SetWindowPos(intptr_t wnd, int after, int x, int y, int cx, int cy, int flags) { return 0; }
int MessageBox(intptr_t wnd, const void *text, const void *caption, unsigned type) { return 0; }
