/*
 * Stand-in for BomHelperWrap.dll, the native client of the monitoring product's helper service.
 * fnEnumVmLogRecord runs the SQL it is given on the archive database (PostgreSQL through libpq:
 * host = the computer named, else libpq's defaults; database = $PGDATABASE, else bom6_archive;
 * password = the decrypted one, else libpq's) and writes the rows back as CSV, UTF-16.
 * fnEncrypt / fnDecrypt are a reversible pair. Strings are UTF-16, buffer lengths in bytes.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <libpq-fe.h>

#define ERROR_SUCCESS 0
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_GEN_FAILURE 31

typedef uint16_t wchar16;

static size_t wlen(const wchar16 *s)
{
    size_t n = 0;
    while (s && s[n]) n++;
    return n;
}

/* UTF-16 -> UTF-8 (malloc) */
static char *to_utf8(const wchar16 *s)
{
    size_t n = wlen(s), o = 0;
    char *out = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) out[o++] = c;
        else if (c < 0x800) { out[o++] = 0xC0 | c >> 6; out[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[o++] = 0xE0 | c >> 12; out[o++] = 0x80 | (c >> 6 & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
        else { out[o++] = 0xF0 | c >> 18; out[o++] = 0x80 | (c >> 12 & 0x3F); out[o++] = 0x80 | (c >> 6 & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
    return out;
}

/* UTF-8 -> UTF-16 into out (NULL: count only); returns the units without the terminator */
static size_t to_utf16(const char *s, wchar16 *out)
{
    size_t o = 0;
    const unsigned char *p = (const unsigned char *)s;
    while (*p) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more) c &= 0x3F >> more;
        while (more-- && (*p & 0xC0) == 0x80) c = c << 6 | (*p++ & 0x3F);
        if (c >= 0x10000) {
            if (out) { out[o] = 0xD800 + ((c - 0x10000) >> 10); out[o + 1] = 0xDC00 + ((c - 0x10000) & 0x3FF); }
            o += 2;
        } else {
            if (out) out[o] = c;
            o++;
        }
    }
    if (out) out[o] = 0;
    return o;
}

/* writes msg into a buffer of len bytes */
static void put_message(wchar16 *buf, int len, const char *msg)
{
    size_t cap = len / 2, n;
    wchar16 *tmp;
    if (!buf || cap == 0) return;
    tmp = malloc((to_utf16(msg, NULL) + 1) * 2);
    n = to_utf16(msg, tmp);
    if (n >= cap) n = cap - 1;
    memcpy(buf, tmp, n * 2);
    buf[n] = 0;
    free(tmp);
}

static void append(char **buf, size_t *len, size_t *cap, const char *s, size_t n)
{
    if (*len + n + 1 > *cap) {
        while (*len + n + 1 > *cap) *cap *= 2;
        *buf = realloc(*buf, *cap);
    }
    memcpy(*buf + *len, s, n);
    *len += n;
    (*buf)[*len] = 0;
}

static const int KEY = 0x5A3C;

int fnEncrypt(const wchar16 *pwdDecode, wchar16 *pwdEncode, int nLength)
{
    size_t n = wlen(pwdDecode);
    char hex[5];
    if (!pwdEncode || (size_t)nLength < (n * 4 + 1) * 2) return 0;
    for (size_t i = 0; i < n; i++) {
        snprintf(hex, sizeof hex, "%04X", (pwdDecode[i] ^ (KEY + 31 * (int)i)) & 0xFFFF);
        for (int j = 0; j < 4; j++) pwdEncode[i * 4 + j] = hex[j];
    }
    pwdEncode[n * 4] = 0;
    return 1;
}

int fnDecrypt(const wchar16 *pwdEncode, wchar16 *pwdDecode, int nLength)
{
    size_t n = wlen(pwdEncode);
    if (!pwdDecode || nLength < 2) return 0;
    pwdDecode[0] = 0;
    if (n % 4 != 0 || (size_t)nLength < (n / 4 + 1) * 2) return 0;
    for (size_t i = 0; i < n / 4; i++) {
        unsigned v = 0;
        for (int j = 0; j < 4; j++) {
            wchar16 c = pwdEncode[i * 4 + j];
            int d = (c >= '0' && c <= '9') ? c - '0' : (c >= 'A' && c <= 'F') ? c - 'A' + 10 : -1;
            if (d < 0) { pwdDecode[0] = 0; return 0; }
            v = v << 4 | d;
        }
        pwdDecode[i] = (v ^ (KEY + 31 * (int)i)) & 0xFFFF;
    }
    pwdDecode[n / 4] = 0;
    return 1;
}

int fnEnumVmLogRecord(const wchar16 *sComputer, int nPortNo, int nLoginUserMode, const wchar16 *sCryptedPW,
                      const wchar16 *sInstanceID, const wchar16 *sql_context, uint32_t *szResult,
                      wchar16 *sResult, wchar16 *sErrMsg, int nLengthMsg)
{
    const char *keys[5], *values[5];
    int k = 0, ret = ERROR_SUCCESS;
    char *host = to_utf8(sComputer), *sql = to_utf8(sql_context), *password = NULL;
    size_t pwlen = wlen(sCryptedPW);
    PGconn *conn;
    PGresult *res;
    (void)nPortNo; (void)nLoginUserMode; (void)sInstanceID;

    if (*host) { keys[k] = "host"; values[k++] = host; }
    if (!getenv("PGDATABASE")) { keys[k] = "dbname"; values[k++] = "bom6_archive"; }
    if (pwlen) {
        wchar16 *plain = malloc((pwlen / 4 + 1) * 2);
        if (!fnDecrypt(sCryptedPW, plain, (int)(pwlen / 4 + 1) * 2)) {
            put_message(sErrMsg, nLengthMsg, "invalid password");
            free(plain); free(host); free(sql);
            return ERROR_GEN_FAILURE;
        }
        password = to_utf8(plain);
        free(plain);
        keys[k] = "password"; values[k++] = password;
    }
    keys[k] = "client_encoding"; values[k++] = "UTF8";
    keys[k] = NULL; values[k] = NULL;

    conn = PQconnectdbParams(keys, values, 0);
    if (PQstatus(conn) != CONNECTION_OK) {
        put_message(sErrMsg, nLengthMsg, PQerrorMessage(conn));
        ret = ERROR_GEN_FAILURE;
    } else {
        res = PQexec(conn, sql);
        if (PQresultStatus(res) != PGRES_TUPLES_OK && PQresultStatus(res) != PGRES_COMMAND_OK) {
            put_message(sErrMsg, nLengthMsg, PQresultErrorMessage(res));
            ret = ERROR_GEN_FAILURE;
        } else {
            size_t len = 0, cap = 4096, units;
            char *csv = malloc(cap);
            csv[0] = 0;
            for (int r = 0; r < PQntuples(res); r++) {
                for (int c = 0; c < PQnfields(res); c++) {
                    const char *v = PQgetvalue(res, r, c);
                    if (c) append(&csv, &len, &cap, ",", 1);
                    if (strpbrk(v, ",\"\r\n")) {
                        append(&csv, &len, &cap, "\"", 1);
                        for (const char *p = v; *p; p++) {
                            append(&csv, &len, &cap, p, 1);
                            if (*p == '"') append(&csv, &len, &cap, "\"", 1);
                        }
                        append(&csv, &len, &cap, "\"", 1);
                    } else {
                        append(&csv, &len, &cap, v, strlen(v));
                    }
                }
                append(&csv, &len, &cap, "\r\n", 2);
            }
            units = to_utf16(csv, NULL);
            if (!sResult || *szResult < (units + 1) * 2) {
                ret = ERROR_NOT_ENOUGH_MEMORY;
            } else {
                to_utf16(csv, sResult);
            }
            *szResult = (uint32_t)((units + 1) * 2);
            free(csv);
        }
        PQclear(res);
    }
    PQfinish(conn);
    free(host); free(sql); free(password);
    return ret;
}
