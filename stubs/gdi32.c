/*
 * Stand-in for Windows' gdi32.dll under Mono on Linux (built into libgdi32.so; the program's
 * App.config maps gdi32.dll to it). Under Mono a device context is a libgdiplus graphics.
 * BitBlt hands on to libgdiplus' BitBlt, which copies between two of them but leaves the
 * destination's cairo context in copy mode, so the next GDI+ fill would replace the copied pixels
 * instead of blending over them. GDI's BitBlt leaves GDI+ state alone: this saves and restores
 * the destination's cairo state around the copy.
 */
#include <dlfcn.h>
#include <stddef.h>

/* the first fields of libgdiplus' GpGraphics */
typedef struct
{
	int   backend;
	void *ct;
} GraphicsHead;

/* cairo */
void cairo_save(void *ct);
void cairo_restore(void *ct);

typedef int (*BitBltFunction)(void *dest, int x, int y, int width, int height, void *source, int xSource, int ySource, unsigned int rop);

int BitBlt(void *dest, int x, int y, int width, int height, void *source, int xSource, int ySource, unsigned int rop)
{
	static BitBltFunction gdiplusBitBlt = NULL;
	void *ct = ((GraphicsHead *) dest)->ct;
	int   result;

	if (gdiplusBitBlt == NULL)
		gdiplusBitBlt = (BitBltFunction) dlsym(dlopen("libgdiplus.so.0", RTLD_NOW), "BitBlt");

	cairo_save(ct);
	result = gdiplusBitBlt(dest, x, y, width, height, source, xSource, ySource, rop);
	cairo_restore(ct);

	return result;
}
