/*
 * Stand-in for the Windows API calls that this collection makes and that Linux lacks:
 * user32's LockWindowUpdate (FormBorder, while its frame is dragged) and gdi32's
 * CreateRoundRectRgn and DeleteObject (RoundedRectangle.CreateExact). Built as libuser32.so and
 * libGdi32.so, which Mono finds through LD_LIBRARY_PATH. Not part of the collection itself.
 */
#include <stddef.h>
#include <stdint.h>

typedef struct
{
    uint32_t GdiplusVersion;
    void *DebugEventCallback;
    int SuppressBackgroundThread;
    int SuppressExternalCodecs;
} GdiplusStartupInput;

typedef struct
{
    void *NotificationHook;
    void *NotificationUnhook;
} GdiplusStartupOutput;

enum { GdiplusNotInitialized = 18 };

extern int GdiplusStartup(uintptr_t *token, const GdiplusStartupInput *input, GdiplusStartupOutput *output);
extern int GdipCreatePath(int fillMode, void **path);
extern int GdipAddPathArcI(void *path, int x, int y, int width, int height, float startAngle, float sweepAngle);
extern int GdipClosePathFigure(void *path);
extern int GdipCreateRegionPath(void *path, void **region);
extern int GdipDeletePath(void *path);
extern int GdipDeleteRegion(void *region);

/* X11 has no window update lock to take; the call answers success. */
int LockWindowUpdate(void *hWndLock)
{
    (void)hWndLock;
    return 1;
}

/*
 * A rectangle from (left, top) to (right, bottom) whose corners are quarter ellipses of the
 * given width and height. Returns a libgdiplus region (GpRegion*), which Mono's
 * Region.FromHrgn takes, or NULL.
 */
void *CreateRoundRectRgn(int left, int top, int right, int bottom, int ellipseWidth, int ellipseHeight)
{
    void *path = NULL;
    void *region = NULL;
    if (GdipCreatePath(0, &path) == GdiplusNotInitialized)
    {
        GdiplusStartupInput input = { 1, NULL, 0, 0 };
        GdiplusStartupOutput output;
        uintptr_t token;
        GdiplusStartup(&token, &input, &output);
        GdipCreatePath(0, &path);
    }
    if (path == NULL) return NULL;
    GdipAddPathArcI(path, left, top, ellipseWidth, ellipseHeight, 180, 90);
    GdipAddPathArcI(path, right - ellipseWidth, top, ellipseWidth, ellipseHeight, 270, 90);
    GdipAddPathArcI(path, right - ellipseWidth, bottom - ellipseHeight, ellipseWidth, ellipseHeight, 0, 90);
    GdipAddPathArcI(path, left, bottom - ellipseHeight, ellipseWidth, ellipseHeight, 90, 90);
    GdipClosePathFigure(path);
    GdipCreateRegionPath(path, &region);
    GdipDeletePath(path);
    return region;
}

/*
 * Frees a region that CreateRoundRectRgn made, the only object this collection deletes. Mono's
 * Region.FromHrgn copies the region, so the copy lives on. Nonzero on success.
 */
int DeleteObject(void *object)
{
    return object != NULL && GdipDeleteRegion(object) == 0;
}
