/*
 * Stand-in for Windows' user32.dll on Linux, for Mono's DllImport("user32.dll"): SendMessage
 * delivers WM_COPYDATA to the window with that handle, in this process or in another on the
 * same X display.
 *
 * A Mono window's handle is its X window id, and Mono's WinForms hands an X ClientMessage of
 * type "_SWF_PostMessageAtom" with data {hwnd, msg, wParam, lParam} to the window's WndProc.
 * X carries 32-bit values, so lParam is an address below 2 GiB that is valid in every process
 * using this library: the COPYDATASTRUCT and its text are copied into an arena mapped from one
 * shared file at one fixed address, its slots reused in turn. The library maps the arena when it
 * is loaded; a process that may receive before it sends loads it at its start. Delivery is
 * asynchronous, unlike Windows' SendMessage.
 */
#define _GNU_SOURCE
#include <X11/Xlib.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

#define WM_COPYDATA 0x004A
#define ARENA_ADDRESS ((void *)0x30000000)
#define SLOT_SIZE 8192
#define SLOTS 64
#define ARENA_SIZE (SLOT_SIZE * (SLOTS + 1))

/* COPYDATASTRUCT as Mono marshals it: dwData, cbData, lpData (a C string). */
typedef struct {
    intptr_t dwData;
    int cbData;
    char *lpData;
} COPYDATASTRUCT;

static unsigned char *arena;
static Display *display;
static Atom post_atom;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

__attribute__((constructor)) static void map_arena(void)
{
    const char *path = getenv("USER32_STANDIN_ARENA");
    struct stat st;
    int fd = open(path ? path : "/tmp/user32-standin.arena", O_RDWR | O_CREAT, 0666);
    if (fd < 0)
        return;
    if (fstat(fd, &st) == 0 && st.st_size < ARENA_SIZE && ftruncate(fd, ARENA_SIZE) != 0) {
        close(fd);
        return;
    }
    void *p = mmap(ARENA_ADDRESS, ARENA_SIZE, PROT_READ | PROT_WRITE, MAP_SHARED | MAP_FIXED_NOREPLACE, fd, 0);
    close(fd);
    if (p == ARENA_ADDRESS)
        arena = p;
    else if (p != MAP_FAILED)
        munmap(p, ARENA_SIZE);
}

int SendMessage(int hWnd, int Msg, int wParam, COPYDATASTRUCT *lParam)
{
    if (hWnd == 0 || Msg != WM_COPYDATA || lParam == NULL || arena == NULL)
        return 0;
    pthread_mutex_lock(&lock);
    if (display == NULL && (display = XOpenDisplay(NULL)) != NULL)
        post_atom = XInternAtom(display, "_SWF_PostMessageAtom", False);
    if (display == NULL) {
        pthread_mutex_unlock(&lock);
        return 0;
    }

    /* The first slot holds the counter that hands out the others. */
    unsigned int slot = __sync_fetch_and_add((unsigned int *)arena, 1) % SLOTS + 1;
    COPYDATASTRUCT *copy = (COPYDATASTRUCT *)(arena + slot * SLOT_SIZE);
    char *text = (char *)(copy + 1);
    size_t room = SLOT_SIZE - sizeof(COPYDATASTRUCT) - 1;
    size_t length = lParam->lpData ? strlen(lParam->lpData) : 0;
    if (length > room)
        length = room;
    memcpy(text, lParam->lpData ? lParam->lpData : "", length);
    text[length] = '\0';
    copy->dwData = lParam->dwData;
    copy->cbData = (int)length + 1;
    copy->lpData = text;

    XEvent event;
    memset(&event, 0, sizeof event);
    event.xclient.type = ClientMessage;
    event.xclient.display = display;
    event.xclient.window = (Window)(unsigned int)hWnd;
    event.xclient.message_type = post_atom;
    event.xclient.format = 32;
    event.xclient.data.l[0] = (unsigned int)hWnd;
    event.xclient.data.l[1] = Msg;
    event.xclient.data.l[2] = wParam;
    event.xclient.data.l[3] = (long)(intptr_t)copy;
    XSendEvent(display, event.xclient.window, False, 0, &event);
    XFlush(display);
    pthread_mutex_unlock(&lock);
    return 1;
}
