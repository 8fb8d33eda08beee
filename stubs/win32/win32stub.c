/*
 * 替代程式 (stand-in): libwin32stub.so 代替程式匯入的 Win32 函式 (Linux 上沒有 kernel32/user32/gdi32).
 * kernel32 GetPrivateProfileStringW (CharSet.Unicode 的匯入, Mono 在原名找不到時加上 W): 真的讀取 INI 檔.
 *   檔案為 UTF-8 (略過 BOM), 字串為 UTF-16 (Mono 以 CharSet.Unicode 傳遞, 2 bytes 一字元);
 *   區段與鍵不分大小寫, 鍵與值去除前後空白, ';' 開頭為註解; 只找第一個同名區段.
 *   傳回複製的字元數; 檔案、區段或鍵不存在時複製預設值並傳回其長度.
 * user32 (SetForegroundWindow, ShowWindow, IsIconic, FillRect) 與 gdi32 (BitBlt, CreateCompatibleBitmap,
 *   CreateCompatibleDC, SelectObject, DeleteObject, DeleteDC, CreateSolidBrush): 成功但不畫任何東西,
 *   傳回 handle 者傳回非 0 的 handle; IsIconic 傳回 0 (視窗未最小化).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* UTF-16 轉 UTF-8 (NUL 結尾, 由呼叫者 free) */
static char *to_utf8(const uint16_t *s)
{
    size_t n = 0;
    while (s && s[n])
    {
        n++;
    }
    char *o = malloc(4 * n + 1), *p = o;
    for (size_t i = 0; i < n; i++)
    {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        }
        if (c < 0x80)
        {
            *p++ = (char)c;
        }
        else if (c < 0x800)
        {
            *p++ = (char)(0xC0 | c >> 6);
            *p++ = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            *p++ = (char)(0xE0 | c >> 12);
            *p++ = (char)(0x80 | (c >> 6 & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            *p++ = (char)(0xF0 | c >> 18);
            *p++ = (char)(0x80 | (c >> 12 & 0x3F));
            *p++ = (char)(0x80 | (c >> 6 & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = 0;
    return o;
}

/* 將 UTF-8 的 s[0..len) 轉為 UTF-16 寫入 out (最多 size - 1 個字元與 NUL), 傳回寫入的字元數 */
static uint32_t copy_utf16(const unsigned char *s, size_t len, uint16_t *out, uint32_t size)
{
    uint32_t n = 0;
    if (out == NULL || size == 0)
    {
        return 0;
    }
    for (size_t i = 0; i < len;)
    {
        uint32_t c = s[i];
        int k = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        c &= k ? 0x3F >> k : 0x7F;
        for (i++; k > 0 && i < len; k--, i++)
        {
            c = c << 6 | (s[i] & 0x3F);
        }
        if (c >= 0x10000)
        {
            if (n + 2 > size - 1)
            {
                break;
            }
            out[n++] = (uint16_t)(0xD800 + ((c - 0x10000) >> 10));
            out[n++] = (uint16_t)(0xDC00 + ((c - 0x10000) & 0x3FF));
        }
        else
        {
            if (n + 1 > size - 1)
            {
                break;
            }
            out[n++] = (uint16_t)c;
        }
    }
    out[n] = 0;
    return n;
}

/* 去除前後空白, 傳回起點並設定長度 */
static char *trim(char *s, size_t *len)
{
    size_t n = *len;
    while (n > 0 && (*s == ' ' || *s == '\t'))
    {
        s++;
        n--;
    }
    while (n > 0 && (s[n - 1] == ' ' || s[n - 1] == '\t' || s[n - 1] == '\r'))
    {
        n--;
    }
    *len = n;
    return s;
}

/* 比較 (ASCII 不分大小寫) */
static int same(const char *a, size_t n, const char *b)
{
    size_t i;
    for (i = 0; i < n && b[i]; i++)
    {
        char x = a[i], y = b[i];
        if (x >= 'A' && x <= 'Z') x += 32;
        if (y >= 'A' && y <= 'Z') y += 32;
        if (x != y)
        {
            return 0;
        }
    }
    return i == n && b[i] == 0;
}

uint32_t GetPrivateProfileStringW(const uint16_t *section, const uint16_t *key, const uint16_t *def,
                                  uint16_t *ret, uint32_t size, const uint16_t *file)
{
    char *sec = to_utf8(section), *k = to_utf8(key), *path = to_utf8(file), *text = NULL;
    uint32_t result = 0;
    int found = 0;
    FILE *f = fopen(path, "rb");
    if (f != NULL && section != NULL && key != NULL)
    {
        fseek(f, 0, SEEK_END);
        long n = ftell(f);
        fseek(f, 0, SEEK_SET);
        text = malloc(n + 1);
        n = (long)fread(text, 1, n, f);
        text[n] = 0;
        char *p = strncmp(text, "\xEF\xBB\xBF", 3) == 0 ? text + 3 : text;
        int state = 0;   /* 0 找區段, 1 在區段內 */
        while (*p && !found)
        {
            char *end = strchr(p, '\n'), *next = end ? end + 1 : p + strlen(p);
            size_t len = end ? (size_t)(end - p) : strlen(p);
            char *line = trim(p, &len);
            if (len > 0 && line[0] == '[')
            {
                if (state == 1)
                {
                    break;
                }
                char *close = memchr(line, ']', len);
                size_t sl = close ? (size_t)(close - line - 1) : 0;
                char *name = trim(line + 1, &sl);
                state = close && same(name, sl, sec);
            }
            else if (state == 1 && len > 0 && line[0] != ';')
            {
                char *eq = memchr(line, '=', len);
                if (eq != NULL)
                {
                    size_t kl = eq - line, vl = len - kl - 1;
                    char *name = trim(line, &kl), *value = trim(eq + 1, &vl);
                    if (same(name, kl, k))
                    {
                        result = copy_utf16((unsigned char *)value, vl, ret, size);
                        found = 1;
                    }
                }
            }
            p = next;
        }
    }
    if (!found)
    {
        char *d = to_utf8(def);
        result = copy_utf16((unsigned char *)d, strlen(d), ret, size);
        free(d);
    }
    if (f != NULL)
    {
        fclose(f);
    }
    free(text);
    free(sec);
    free(k);
    free(path);
    return result;
}

static intptr_t next_handle = 0x1000;

static void *new_handle(void)
{
    return (void *)__atomic_add_fetch(&next_handle, 1, __ATOMIC_RELAXED);
}

/* user32 */
int SetForegroundWindow(void *hWnd) { (void)hWnd; return 1; }
int ShowWindow(void *hWnd, int flags) { (void)hWnd; (void)flags; return 1; }
int IsIconic(void *hWnd) { (void)hWnd; return 0; }
int FillRect(void *hdc, const void *rect, void *brush) { (void)hdc; (void)rect; (void)brush; return 1; }

/* gdi32 */
int BitBlt(void *hdcDest, int x, int y, int w, int h, void *hdcSrc, int xs, int ys, int rop)
{
    (void)hdcDest; (void)x; (void)y; (void)w; (void)h; (void)hdcSrc; (void)xs; (void)ys; (void)rop;
    return 1;
}
void *CreateCompatibleBitmap(void *hdc, int w, int h) { (void)hdc; (void)w; (void)h; return new_handle(); }
void *CreateCompatibleDC(void *hdc) { (void)hdc; return new_handle(); }
void *SelectObject(void *hdc, void *obj) { (void)hdc; (void)obj; return new_handle(); }
int DeleteObject(void *obj) { (void)obj; return 1; }
int DeleteDC(void *hdc) { (void)hdc; return 1; }
void *CreateSolidBrush(uint32_t color) { (void)color; return new_handle(); }
