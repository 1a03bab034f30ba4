/* Linux stand-in for the Windows kernel32 calls that INI.cs imports: each call
   reads and writes the real INI file. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *load(const char *path)
{
    FILE *f = fopen(path, "rb");
    size_t n = 1;
    char *d = calloc(1, 1);
    if (f) getdelim(&d, &n, 0, f), fclose(f);
    return d;
}

static void trim(char **s, char **e)
{
    while (*s < *e && strchr(" \t\r", **s)) ++*s;
    while (*e > *s && strchr(" \t\r", (*e)[-1])) --*e;
}

static int same(char *s, char *e, const char *name)
{
    return name && strlen(name) == e - s && !strncasecmp(s, name, e - s);
}

/* [p, e) is 1: a header [*s, *n), 2: a key [*s, *n) = value [*v, *ve), or 0. */
static int line(char *p, char *e, char **s, char **n, char **v, char **ve)
{
    trim(&p, &e);
    char *q = memchr(p, '=', e - p);
    if (p < e && *p == '[' && e[-1] == ']') p++, q = e - 1;
    else if (!q) return 0;
    *s = p, *n = q, *v = q + 1, *ve = e;
    trim(s, n), trim(v, ve);
    return *q == '=' ? 2 : 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buf, int size, const char *path)
{
    char *d = load(path), *p = d, *e, *s, *n, *v, *ve;
    int in = 0, k;
    for (; *p; p = *e ? e + 1 : e)
    {
        e = p + strcspn(p, "\n");
        if ((k = line(p, e, &s, &n, &v, &ve)) == 1) in = same(s, n, section);
        if (k == 2 && in && same(s, n, key)) break;
    }
    if (!*p) v = (char *)(def ? def : ""), ve = v + strlen(v);
    k = ve - v < size ? ve - v : size - 1;
    memcpy(buf, v, k);
    buf[k] = 0;
    free(d);
    return k;
}

int WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char *d = load(path), *p = d, *e, *s, *n, *v, *ve;
    FILE *f = fopen(path, "wb");
    int in = 0, done = !section || !key || !val, k;
    for (; f && *p; p = *e ? e + 1 : e)
    {
        e = p + strcspn(p, "\n");
        if ((k = line(p, e, &s, &n, &v, &ve)) == 1 && in && !done) fprintf(f, "%s=%s\n", key, val), done = 1;
        if (k == 1) in = same(s, n, section);
        if (!in || (key && (k != 2 || !same(s, n, key)))) fprintf(f, "%.*s\n", (int)(e - p), p);
        else if (key && val) fprintf(f, "%.*s=%s\n", (int)(n - p), p, val), done = 1;
    }
    if (f && !done && !in) fprintf(f, "[%s]\n", section);
    if (f && !done) fprintf(f, "%s=%s\n", key, val);
    free(d);
    return f && !fclose(f);
}
