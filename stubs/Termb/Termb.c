/*
 * Stand-in for Termb.dll, the library of an ID-card reader, a device these machines lack.
 * Built with gcc as libTermb.so beside OBMEVAN.exe (Mono maps the DllImport name "Termb.dll" to it).
 * The card on the reader is a record file named by the environment setting TERMB_CARD: the 256-byte
 * text record (IDCardInfo's layout) followed by the photo. Read_Content writes them as wz.txt and
 * xp.wlt into the program's folder (the setting TERMB_FOLDER, else the folder of this library);
 * GetBmpPhoto turns xp.wlt into zp.bmp (the stand-in's
 * photo is a bitmap as it is). The reader's module ID is the setting TERMB_SAMID.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define TEXT_SIZE 256
#define EXPORT __attribute__((visibility("default")))

static int port = 0;

static void in_program_folder(char *path, size_t size, const char *name)
{
    Dl_info info;
    const char *slash, *folder = getenv("TERMB_FOLDER");
    path[0] = 0;
    if (folder && *folder)
        snprintf(path, size, "%s/%s", folder, name);
    else if (dladdr((void *)in_program_folder, &info) && info.dli_fname && (slash = strrchr(info.dli_fname, '/')))
        snprintf(path, size, "%.*s/%s", (int)(slash - info.dli_fname), info.dli_fname, name);
    else
        snprintf(path, size, "%s", name);
}

/* Windows paths reach the library as they are: '\' separates folders as '/' does. */
static void to_unix_path(char *path)
{
    for (; *path; path++)
        if (*path == '\\')
            *path = '/';
}

static int copy_part(FILE *from, long offset, long length, const char *to)
{
    char buffer[4096];
    size_t n;
    FILE *out = fopen(to, "wb");
    if (!out)
        return 0;
    fseek(from, offset, SEEK_SET);
    while (length != 0 && (n = fread(buffer, 1, length > 0 && length < (long)sizeof buffer ? (size_t)length : sizeof buffer, from)) > 0)
    {
        fwrite(buffer, 1, n, out);
        if (length > 0)
            length -= (long)n;
    }
    fclose(out);
    return 1;
}

static FILE *open_card(void)
{
    const char *card = getenv("TERMB_CARD");
    return card && *card ? fopen(card, "rb") : NULL;
}

EXPORT int InitCommExt(void)
{
    port = 1001;
    return port;
}

EXPORT int CloseComm(void)
{
    if (!port)
        return 0;
    port = 0;
    return 1;
}

EXPORT int Authenticate(void)
{
    FILE *card;
    if (!port || !(card = open_card()))
        return 0;
    fclose(card);
    return 1;
}

EXPORT int Read_Content(int active)
{
    char path[4096];
    long size;
    FILE *card;
    if (!port || active < 1 || active > 3 || !(card = open_card()))
        return 0;
    fseek(card, 0, SEEK_END);
    size = ftell(card);
    if (size < TEXT_SIZE)
    {
        fclose(card);
        return 0;
    }
    in_program_folder(path, sizeof path, "wz.txt");
    copy_part(card, 0, TEXT_SIZE, path);
    in_program_folder(path, sizeof path, "xp.wlt");
    copy_part(card, TEXT_SIZE, -1, path);
    fclose(card);
    return 1;
}

EXPORT int GetSAMID(unsigned char *samid)
{
    const char *id = getenv("TERMB_SAMID");
    if (!port)
        return 0;
    strcpy((char *)samid, id ? id : "");
    return 1;
}

/* -2: not a .wlt file, -3: it can't be opened, -4: it holds no photo. */
EXPORT int GetBmpPhoto(const char *wltFilePath)
{
    char wlt[4096], bmp[4096], magic[2];
    size_t length = strlen(wltFilePath);
    FILE *in;
    int ok;
    if (length < 4 || length >= sizeof wlt || strcmp(wltFilePath + length - 4, ".wlt") != 0)
        return -2;
    strcpy(wlt, wltFilePath);
    to_unix_path(wlt);
    if (!(in = fopen(wlt, "rb")))
        return -3;
    if (fread(magic, 1, 2, in) != 2 || magic[0] != 'B' || magic[1] != 'M')
    {
        fclose(in);
        return -4;
    }
    strcpy(bmp, wlt);
    strcpy(bmp + strlen(bmp) - 4, ".bmp");
    {
        char *slash = strrchr(bmp, '/');
        strcpy(slash ? slash + 1 : bmp, "zp.bmp");
    }
    ok = copy_part(in, 0, -1, bmp);
    fclose(in);
    return ok ? 1 : -3;
}
