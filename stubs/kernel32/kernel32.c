/* Stand-in for the INI functions of Windows' kernel32 (GetPrivateProfileString, WritePrivateProfileString)
 * that INIClass imports: a small native library that Mono finds next to the program as libkernel32.so.
 * Sections and keys match without regard to case; a NULL key deletes the section, a NULL value the key. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = malloc(size + 1);
    size_t got = fread(text, 1, size, f);
    text[got] = '\0';
    fclose(f);
    return text;
}

/* Is the line a section header, and is it the named one? Sets *header when it is a header. */
static int is_section(char *line, const char *section, int *header)
{
    char copy[4096];
    snprintf(copy, sizeof copy, "%s", line);
    char *t = trim(copy);
    *header = t[0] == '[' && strchr(t, ']') != NULL;
    if (!*header) return 0;
    *strchr(t, ']') = '\0';
    return strcasecmp(trim(t + 1), section) == 0;
}

/* Does the line set the named key? */
static int is_key(const char *line, const char *key)
{
    char copy[4096];
    snprintf(copy, sizeof copy, "%s", line);
    char *eq = strchr(copy, '=');
    if (!eq) return 0;
    *eq = '\0';
    return strcasecmp(trim(copy), key) == 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    const char *value = def ? def : "";
    char *text = read_file(path), *found = NULL;
    if (text && section && key) {
        int in_section = 0, header;
        for (char *line = strtok(text, "\r\n"); line; line = strtok(NULL, "\r\n")) {
            int match = is_section(line, section, &header);
            if (header) { in_section = match; continue; }
            if (in_section && is_key(line, key)) { found = trim(strchr(line, '=') + 1); break; }
        }
    }
    if (found) value = found;
    if (size <= 0) { free(text); return 0; }
    int n = (int)strlen(value);
    if (n > size - 1) n = size - 1;
    memcpy(ret, value, n);
    ret[n] = '\0';
    free(text);
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    if (!section) return 0;
    char *text = read_file(path);
    FILE *out = fopen(path, "wb");
    if (!out) { free(text); return 0; }
    int in_section = 0, written = 0, header;
    if (text) {
        char *line = text;
        while (*line) {
            char *next = strchr(line, '\n');
            if (next) *next++ = '\0'; else next = line + strlen(line);
            char *cr = strchr(line, '\r');
            if (cr) *cr = '\0';
            int match = is_section(line, section, &header);
            if (header) {
                if (in_section && !written && key && value) { fprintf(out, "%s=%s\r\n", key, value); written = 1; }
                in_section = match;
                if (match && !key) { line = next; continue; }
            } else if (in_section && (!key || is_key(line, key))) {
                if (key && value && !written) { fprintf(out, "%s=%s\r\n", key, value); written = 1; }
                line = next;
                continue;
            }
            fprintf(out, "%s\r\n", line);
            line = next;
        }
    }
    if (!written && key && value) {
        if (!in_section) fprintf(out, "[%s]\r\n", section);
        fprintf(out, "%s=%s\r\n", key, value);
    }
    fclose(out);
    free(text);
    return 1;
}
