/*
 * Stand-in for ImgProviderKern.dll, the maker's native image engine, which is not available.
 * Written from its callers in 001_ImgImpleFakeDll (Module1, ImageMngr) on Debian's libgd: it
 * exports the entry points Module1 names, keeps the queued methods, files and directory behind
 * the caller's 2172-byte block, and loads, changes and saves the images for real.
 * Windows messages (hWnd) and fonts (hFont) cannot be used here: no message is sent, and text
 * watermarks use libgd's built-in font.
 */
#include <dirent.h>
#include <gd.h>
#include <gdfontg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

/* The layouts the managed classes marshal as (LayoutKind.Sequential). */
typedef struct {
    int type, flags, srcX, srcY, srcW, srcH;
    float dstX, dstY, opacity, angle, seedX, seedY;
    int dstW, dstH, percent;
    int bWHLock;
    int fileSize;
    void *hFont;
    unsigned int color;
    void *hWnd;
} IMG_METHOD;

typedef struct {
    void *szSrcFullPath;
    int iSrcLen;
    uint16_t *szDstFullPath;
    int iDestLen;
    int destFileType;
    int bAuto;
    int bCovered;
    uint16_t *szWarterMark;
    uint16_t *szWarterMarkString;
} FILE_ITEM_INFO;

typedef struct {
    uint16_t *szSrcDirectory;
    int iSrcLen;
    int iDestLen;
    uint16_t *szDestDirectory;
    int bCovered;
    int destFileType;
    int bAuto;
    unsigned int dFilter;
    uint16_t *szWarterMark;
    uint16_t *szWarterMarkString;
} DIRECTORY_INFO;

/* xImgInterface.FILE_TYPE and IMG_METOD_TYPE */
enum { FT_DEFAULT, FT_BMP, FT_GIF, FT_JPEG, FT_PNG, FT_ICO };
enum { M_DEFAULT, M_TYPE_CONVERT, M_AREA_CROP, M_SIZE_SCALE, M_SIZE_RESTRICT, M_WATER_MARK, M_WATER_MARK_STRING };

/* What lives in the caller's block: pointers to the stand-in's own allocations. */
typedef struct {
    IMG_METHOD *methods;
    int methodCount;
    FILE_ITEM_INFO *files;
    int fileCount;
    DIRECTORY_INFO *directory;
} CImageMngr;

_Static_assert(sizeof(CImageMngr) <= 2172, "the managed side allocates 2172 bytes");

/* UTF-16 (length in chars, or 0 to read to the terminator) to a UTF-8 path, '\' made '/'. */
static char *to_utf8(const uint16_t *s, int len, int isPath)
{
    if (!s) return NULL;
    if (len <= 0) for (len = 0; s[len]; len++) ;
    char *out = malloc((size_t)len * 3 + 1), *p = out;
    for (int i = 0; i < len; i++) {
        unsigned c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < len) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (isPath && c == '\\') c = '/';
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | (c >> 18); *p++ = 0x80 | ((c >> 12) & 0x3F); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

static const char *extension_of(int type)
{
    static const char *ext[] = { "", "bmp", "gif", "jpg", "png", "ico" };
    return type > FT_DEFAULT && type <= FT_ICO ? ext[type] : "";
}

static int type_of_extension(const char *path)
{
    const char *dot = strrchr(path, '.'), *slash = strrchr(path, '/');
    if (!dot || (slash && dot < slash)) return FT_DEFAULT;
    dot++;
    if (!strcasecmp(dot, "bmp")) return FT_BMP;
    if (!strcasecmp(dot, "gif")) return FT_GIF;
    if (!strcasecmp(dot, "jpg") || !strcasecmp(dot, "jpeg")) return FT_JPEG;
    if (!strcasecmp(dot, "png")) return FT_PNG;
    if (!strcasecmp(dot, "ico")) return FT_ICO;
    return FT_DEFAULT;
}

static int is_directory(const char *path)
{
    struct stat st;
    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

/* Makes each missing folder before the path's last '/'. */
static void make_parents(char *path)
{
    for (char *p = path + 1; *p; p++)
        if (*p == '/') { *p = 0; mkdir(path, 0777); *p = '/'; }
}

static void *read_file(const char *path, int *size)
{
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    unsigned char *data = malloc(n > 0 ? n : 1);
    *size = (int)fread(data, 1, n, f);
    fclose(f);
    return data;
}

/* Loads by content: PNG, JPEG, GIF, BMP, or an ICO whose first image is a PNG. */
static gdImagePtr load_image(const char *path)
{
    int size = 0;
    unsigned char *d = read_file(path, &size);
    if (!d) return NULL;
    gdImagePtr im = NULL;
    if (size > 8 && !memcmp(d, "\x89PNG", 4)) im = gdImageCreateFromPngPtr(size, d);
    else if (size > 3 && d[0] == 0xFF && d[1] == 0xD8) im = gdImageCreateFromJpegPtr(size, d);
    else if (size > 6 && !memcmp(d, "GIF8", 4)) im = gdImageCreateFromGifPtr(size, d);
    else if (size > 2 && d[0] == 'B' && d[1] == 'M') im = gdImageCreateFromBmpPtr(size, d);
    else if (size > 22 && !memcmp(d, "\0\0\1\0", 4)) {
        int len = d[14] | d[15] << 8 | d[16] << 16 | d[17] << 24, off = d[18] | d[19] << 8 | d[20] << 16 | d[21] << 24;
        if (off > 0 && len > 8 && off + len <= size && !memcmp(d + off, "\x89PNG", 4)) im = gdImageCreateFromPngPtr(len, d + off);
    }
    free(d);
    if (im && !gdImageTrueColor(im)) gdImagePaletteToTrueColor(im);
    if (im) gdImageSaveAlpha(im, 1);
    return im;
}

/* Encodes in the given type; quality is used by JPEG only. */
static void *encode(gdImagePtr im, int type, int quality, int *size)
{
    switch (type) {
    case FT_BMP: return gdImageBmpPtr(im, size, 0);
    case FT_GIF: return gdImageGifPtr(im, size);
    case FT_JPEG: return gdImageJpegPtr(im, size, quality);
    case FT_ICO: {
        int pngSize;
        unsigned char *png = gdImagePngPtrEx(im, &pngSize, 9);
        if (!png) return NULL;
        unsigned char *ico = malloc(22 + pngSize);
        static const unsigned char head[6] = { 0, 0, 1, 0, 1, 0 };
        memcpy(ico, head, 6);
        unsigned char *e = ico + 6;
        e[0] = gdImageSX(im) >= 256 ? 0 : gdImageSX(im);
        e[1] = gdImageSY(im) >= 256 ? 0 : gdImageSY(im);
        e[2] = e[3] = 0;
        e[4] = 1; e[5] = 0; e[6] = 32; e[7] = 0;
        for (int i = 0; i < 4; i++) { e[8 + i] = (pngSize >> (8 * i)) & 0xFF; e[12 + i] = (22 >> (8 * i)) & 0xFF; }
        memcpy(ico + 22, png, pngSize);
        gdFree(png);
        *size = 22 + pngSize;
        return ico;
    }
    default: return gdImagePngPtrEx(im, size, quality >= 90 ? 6 : 9);
    }
}

static gdImagePtr resized(gdImagePtr im, int w, int h)
{
    if (w < 1) w = 1;
    if (h < 1) h = 1;
    gdImagePtr out = gdImageCreateTrueColor(w, h);
    gdImageAlphaBlending(out, 0);
    gdImageSaveAlpha(out, 1);
    gdImageCopyResampled(out, im, 0, 0, 0, 0, w, h, gdImageSX(im), gdImageSY(im));
    gdImageDestroy(im);
    return out;
}

static gdImagePtr scale(gdImagePtr im, const IMG_METHOD *m)
{
    int w = gdImageSX(im), h = gdImageSY(im);
    if (m->percent > 0)
        return resized(im, (int)((long)w * m->percent / 100), (int)((long)h * m->percent / 100));
    if (m->dstW <= 0 || m->dstH <= 0) return im;
    if (!m->bWHLock) return resized(im, m->dstW, m->dstH);
    double fx = (double)m->dstW / w, fy = (double)m->dstH / h, f = fx < fy ? fx : fy;
    return resized(im, (int)(w * f + 0.5), (int)(h * f + 0.5));
}

/* Blends the watermark image at (dstX, dstY), fractions of the image's size, with opacity. */
static void watermark_image(gdImagePtr im, const char *path, const IMG_METHOD *m)
{
    gdImagePtr wm = path ? load_image(path) : NULL;
    if (!wm) return;
    int x0 = (int)(m->dstX * gdImageSX(im)), y0 = (int)(m->dstY * gdImageSY(im));
    for (int y = 0; y < gdImageSY(wm) && y0 + y < gdImageSY(im); y++)
        for (int x = 0; x < gdImageSX(wm) && x0 + x < gdImageSX(im); x++) {
            if (x0 + x < 0 || y0 + y < 0) continue;
            int s = gdImageGetTrueColorPixel(wm, x, y), d = gdImageGetTrueColorPixel(im, x0 + x, y0 + y);
            double a = (127 - gdTrueColorGetAlpha(s)) / 127.0 * m->opacity;
            int r = (int)(gdTrueColorGetRed(d) * (1 - a) + gdTrueColorGetRed(s) * a + 0.5);
            int g = (int)(gdTrueColorGetGreen(d) * (1 - a) + gdTrueColorGetGreen(s) * a + 0.5);
            int b = (int)(gdTrueColorGetBlue(d) * (1 - a) + gdTrueColorGetBlue(s) * a + 0.5);
            gdImageSetPixel(im, x0 + x, y0 + y, gdTrueColorAlpha(r, g, b, gdTrueColorGetAlpha(d)));
        }
    gdImageDestroy(wm);
}

/* Draws the watermark text in color (a COLORREF, red in the low byte) with opacity. */
static void watermark_text(gdImagePtr im, const uint16_t *text, const IMG_METHOD *m)
{
    if (!text) return;
    int len = 0;
    while (text[len]) len++;
    unsigned char *latin = malloc(len + 1);
    for (int i = 0; i < len; i++) latin[i] = text[i] < 256 ? (unsigned char)text[i] : '?';
    latin[len] = 0;
    int alpha = 127 - (int)(m->opacity * 127 + 0.5);
    if (alpha < 0) alpha = 0;
    int colour = gdTrueColorAlpha(m->color & 0xFF, (m->color >> 8) & 0xFF, (m->color >> 16) & 0xFF, alpha);
    gdImageAlphaBlending(im, 1);
    gdImageString(im, gdFontGetGiant(), (int)(m->dstX * gdImageSX(im)), (int)(m->dstY * gdImageSY(im)), latin, colour);
    gdImageAlphaBlending(im, 0);
    free(latin);
}

/* Writes the encoded image; a size limit in KB re-encodes it smaller, quality first, then size. */
static int save(gdImagePtr im, const char *path, int type, int limitKB)
{
    int quality = 90, size = 0;
    void *data = encode(im, type, quality, &size);
    while (data && limitKB > 0 && size > limitKB * 1024) {
        gdFree(data);
        if (type == FT_JPEG && quality > 10) quality -= 10;
        else if (type == FT_PNG && quality > 10) quality = 10;
        else if (gdImageSX(im) > 1 || gdImageSY(im) > 1) im = resized(im, gdImageSX(im) * 9 / 10, gdImageSY(im) * 9 / 10);
        else { data = NULL; break; }
        data = encode(im, type, quality, &size);
    }
    gdImageDestroy(im);
    if (!data) return 0;
    FILE *f = fopen(path, "wb");
    int ok = f && fwrite(data, 1, size, f) == (size_t)size;
    if (f) fclose(f);
    gdFree(data);
    return ok;
}

/* One file through every queued method into dst, a folder or (from PushFileList) a file name;
   returns 1 when a file was written. */
static int process(CImageMngr *mngr, const char *src, const char *dst, int type, int covered,
                   const char *wmPath, const uint16_t *wmText)
{
    int srcType = type_of_extension(src);
    if (type == FT_DEFAULT) type = srcType;
    char *target;
    if (is_directory(dst)) {
        const char *name = strrchr(src, '/') ? strrchr(src, '/') + 1 : src;
        const char *dot = strrchr(name, '.');
        int stem = dot ? (int)(dot - name) : (int)strlen(name);
        target = malloc(strlen(dst) + strlen(name) + 8);
        if (extension_of(type)[0] && type != srcType)
            sprintf(target, "%s/%.*s.%s", dst, stem, name, extension_of(type));
        else
            sprintf(target, "%s/%s", dst, name);
    } else {
        target = strdup(dst);
    }
    struct stat st;
    int written = 0;
    gdImagePtr im;
    if ((covered || stat(target, &st) != 0) && (im = load_image(src))) {
        int limitKB = 0;
        for (int i = 0; i < mngr->methodCount; i++) {
            const IMG_METHOD *m = &mngr->methods[i];
            switch (m->type) {
            case M_SIZE_SCALE: im = scale(im, m); break;
            case M_SIZE_RESTRICT: limitKB = m->fileSize; break;
            case M_WATER_MARK: watermark_image(im, wmPath, m); break;
            case M_WATER_MARK_STRING: watermark_text(im, wmText, m); break;
            default: break; /* TYPE_CONVERT: the save type only */
            }
        }
        make_parents(target);
        written = save(im, target, type == FT_DEFAULT ? FT_PNG : type, limitKB);
    }
    free(target);
    return written;
}

CImageMngr *_Bt_CImageMngr__ClearTempFiles_lt_D_gt__gt_(CImageMngr *self)
{
    memset(self, 0, sizeof *self);
    return self;
}

void _Bt_CImageMngr__ClearTempFiles_gt_(CImageMngr *self)
{
    free(self->methods);
    free(self->files);
    free(self->directory);
    memset(self, 0, sizeof *self);
}

void _Bt_CImageMngr_SetActionItem_gt_(CImageMngr *self, const IMG_METHOD *method)
{
    self->methods = realloc(self->methods, sizeof *method * (self->methodCount + 1));
    self->methods[self->methodCount++] = *method;
}

void _Bt_CImageMngr_SetImageFile_gt_(CImageMngr *self, const FILE_ITEM_INFO *file)
{
    self->files = realloc(self->files, sizeof *file * (self->fileCount + 1));
    self->files[self->fileCount++] = *file;
}

void _Bt_CImageMngr_SetCurDictinary_gt_(CImageMngr *self, const DIRECTORY_INFO *dir)
{
    if (!self->directory) self->directory = malloc(sizeof *dir);
    *self->directory = *dir;
}

int _Bt_CImageMngr_DoImageModification4Filelist_gt_(CImageMngr *self)
{
    int count = 0;
    for (int i = 0; i < self->fileCount; i++) {
        const FILE_ITEM_INFO *f = &self->files[i];
        char *src = to_utf8(f->szSrcFullPath, f->iSrcLen, 1), *dst = to_utf8(f->szDstFullPath, f->iDestLen, 1);
        char *wm = to_utf8(f->szWarterMark, 0, 1);
        if (src && dst) count += process(self, src, dst, f->destFileType, f->bCovered, wm, f->szWarterMarkString);
        free(src); free(dst); free(wm);
    }
    return count;
}

int _Bt_CImageMngr_DoImageModification4Directory_gt_(CImageMngr *self)
{
    const DIRECTORY_INFO *d = self->directory;
    if (!d) return 0;
    char *srcDir = to_utf8(d->szSrcDirectory, d->iSrcLen, 1), *dstDir = to_utf8(d->szDestDirectory, d->iDestLen, 1);
    char *wm = to_utf8(d->szWarterMark, 0, 1);
    int count = 0;
    if (dstDir) { make_parents(dstDir); mkdir(dstDir, 0777); }
    DIR *dir = srcDir && dstDir ? opendir(srcDir) : NULL;
    struct dirent *e;
    while (dir && (e = readdir(dir))) {
        char *src = malloc(strlen(srcDir) + strlen(e->d_name) + 2);
        sprintf(src, "%s/%s", srcDir, e->d_name);
        if (!is_directory(src) && type_of_extension(src) != FT_DEFAULT)
            count += process(self, src, dstDir, d->destFileType, d->bCovered, wm, d->szWarterMarkString);
        free(src);
    }
    if (dir) closedir(dir);
    free(srcDir); free(dstDir); free(wm);
    return count;
}
