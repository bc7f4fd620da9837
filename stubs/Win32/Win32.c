/* Stand-in for the Windows libraries user32.dll, kernel32.dll and urlmon.dll, which the parts call
   through P/Invoke (window placement, keyboard hooks, the parent console, the browser's session
   options) and which Linux does not have. There are no Windows windows, hooks or consoles here:
   each export gives the plain answer named beside it and changes nothing else. */
#include <stdint.h>

typedef struct { int32_t left, top, right, bottom; } Rect;
typedef struct { int32_t x, y; } Point;

/* user32: the window calls succeed and do nothing. */
int ShowWindow(void *window, int show) { (void)window; (void)show; return 1; }
int SetForegroundWindow(void *window) { (void)window; return 1; }
int SetWindowPos(void *window, void *after, int x, int y, int width, int height, unsigned flags)
{
    (void)window; (void)after; (void)x; (void)y; (void)width; (void)height; (void)flags;
    return 1;
}
void *SetFocus(void *window) { return window; }
int PostMessage(void *window, unsigned message, intptr_t wParam, intptr_t lParam)
{
    (void)window; (void)message; (void)wParam; (void)lParam;
    return 1;
}
intptr_t SendMessage(void *window, int message, intptr_t wParam, intptr_t lParam)
{
    (void)window; (void)message; (void)wParam; (void)lParam;
    return 0;
}

/* user32: there is no other window to find. */
void *FindWindow(const void *className, const void *windowName) { (void)className; (void)windowName; return 0; }
void *FindWindowEx(void *parent, void *childAfter, const void *className, const void *windowName)
{
    (void)parent; (void)childAfter; (void)className; (void)windowName;
    return 0;
}
int GetWindowRect(void *window, Rect *rect)
{
    (void)window;
    rect->left = rect->top = rect->right = rect->bottom = 0;
    return 1;
}
int GetWindowLong(void *window, int index) { (void)window; (void)index; return 0; }
int SetWindowLong(void *window, int index, int value) { (void)window; (void)index; (void)value; return 0; }

/* user32: a hook is given an id and never called. */
intptr_t SetWindowsHookEx(int hook, void *callback, void *module, unsigned thread)
{
    (void)hook; (void)callback; (void)module; (void)thread;
    return 1;
}
int UnhookWindowsHookEx(intptr_t hook) { (void)hook; return 1; }
intptr_t CallNextHookEx(intptr_t hook, int code, intptr_t wParam, intptr_t lParam)
{
    (void)hook; (void)code; (void)wParam; (void)lParam;
    return 0;
}
int GetCursorPos(Point *point)
{
    point->x = point->y = 0;
    return 1;
}
void mouse_event(unsigned flags, int dx, int dy, unsigned data, uintptr_t extraInfo)
{
    (void)flags; (void)dx; (void)dy; (void)data; (void)extraInfo;
}

/* kernel32: no parent console; modules are given a handle. */
int AttachConsole(int processId) { (void)processId; return 0; }
void *LoadLibrary(const void *fileName) { (void)fileName; return (void *)1; }
void *GetModuleHandle(const void *moduleName) { (void)moduleName; return (void *)1; }
int GetLastError(void) { return 0; }

/* urlmon: the session option is taken (S_OK). */
int UrlMkSetSessionOption(unsigned option, void *buffer, unsigned length, unsigned reserved)
{
    (void)option; (void)buffer; (void)length; (void)reserved;
    return 0;
}
