/*
 * Stand-in for Windows' shell32.dll under Mono on Linux (built into libshell32.so).
 * It holds only SHGetFileInfo, filling SHFILEINFO as Windows lays it out. Every icon is a
 * blank placeholder: a libgdiplus bitmap handed out as an HICON, which Icon.FromHandle accepts
 * under Mono. iIcon gives one index per kind of picture: closed folder, open folder, and one per
 * file extension.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define FILE_ATTRIBUTE_DIRECTORY 0x00000010
#define SHGFI_ICON               0x00000100
#define SHGFI_DISPLAYNAME        0x00000200
#define SHGFI_SMALLICON          0x00000001
#define SHGFI_OPENICON           0x00000002
#define SHGFI_USEFILEATTRIBUTES  0x00000010
#define PixelFormat32bppARGB     0x0026200A

typedef struct
{
	void     *hIcon;
	int32_t   iIcon;
	uint32_t  dwAttributes;
	char      szDisplayName[260];
	char      szTypeName[80];
} SHFILEINFO;

/* libgdiplus */
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, void **bitmap);
int GdipCreateHICONFromBitmap(void *bitmap, void **hicon);
int GdipDisposeImage(void *image);

/* the extensions seen so far; an extension's icon index is 2 plus its place here */
static char **mpsExtensions = NULL;
static int    miExtensions  = 0;

/* the part of path after its last separator */
static const char *LastSegment(const char *path)
{
	const char *segment = path;

	for (const char *p = path; *p; p++)
		if (*p == '/' || *p == '\\')
			segment = p + 1;

	return segment;
}

static int32_t ExtensionIndex(const char *path)
{
	const char *dot       = strrchr(LastSegment(path), '.');
	const char *extension = dot ? dot : "";

	for (int i = 0; i < miExtensions; i++)
		if (strcasecmp(mpsExtensions[i], extension) == 0)
			return 2 + i;

	mpsExtensions = realloc(mpsExtensions, (miExtensions + 1) * sizeof(char *));
	mpsExtensions[miExtensions] = strdup(extension);

	return 2 + miExtensions++;
}

intptr_t SHGetFileInfo(const char *path, uint32_t attributes, SHFILEINFO *info, uint32_t size, uint32_t flags)
{
	int directory;

	if (flags & SHGFI_USEFILEATTRIBUTES)
		directory = (attributes & FILE_ATTRIBUTE_DIRECTORY) != 0;
	else
	{
		struct stat status;

		if (stat(path, &status) != 0)
			return 0;

		directory = S_ISDIR(status.st_mode);
	}

	memset(info, 0, size);

	if (directory)
		info->iIcon = (flags & SHGFI_OPENICON) ? 1 : 0;
	else
		info->iIcon = ExtensionIndex(path);

	if (flags & SHGFI_DISPLAYNAME)
	{
		/* a root such as "/" has no last segment and shows the path itself */
		const char *name = *LastSegment(path) ? LastSegment(path) : path;

		strncpy(info->szDisplayName, name, sizeof(info->szDisplayName) - 1);
	}

	if (flags & SHGFI_ICON)
	{
		int   side   = (flags & SHGFI_SMALLICON) ? 16 : 32;
		void *bitmap = NULL;

		if (GdipCreateBitmapFromScan0(side, side, 0, PixelFormat32bppARGB, NULL, &bitmap) != 0)
			return 0;

		GdipCreateHICONFromBitmap(bitmap, &info->hIcon);
		GdipDisposeImage(bitmap);
	}

	return 1;
}
