/*
 * Stand-in for Windows' user32.dll under Mono on Linux (built into libuser32.so).
 * It holds the three functions the program calls. A device context is a libgdiplus graphics:
 * GetDC makes one on the control's X11 window (under Mono's X11 driver, Control.Handle is that
 * window), which libgdiplus' BitBlt can copy from. An icon is a libgdiplus image.
 */
#include <stddef.h>

/* Xlib */
void *XOpenDisplay(const char *name);

/* libgdiplus */
int GdipCreateFromXDrawable_linux(unsigned long drawable, void *display, void **graphics);
int GdipDeleteGraphics(void *graphics);
int GdipDisposeImage(void *image);

static void *mpDisplay = NULL;

void *GetDC(void *hwnd)
{
	void *graphics = NULL;

	/* NULL opens the display that $DISPLAY names */
	if (mpDisplay == NULL)
		mpDisplay = XOpenDisplay(NULL);

	if (mpDisplay == NULL || GdipCreateFromXDrawable_linux((unsigned long) hwnd, mpDisplay, &graphics) != 0)
		return NULL;

	return graphics;
}

int ReleaseDC(void *hwnd, void *dc)
{
	return GdipDeleteGraphics(dc) == 0;
}

int DestroyIcon(void *icon)
{
	return GdipDisposeImage(icon) == 0;
}
