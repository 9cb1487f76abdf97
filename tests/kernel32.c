/* Test helper, not the program's: Mono on Linux has no kernel32, which IniFileXS calls. This
 * library answers its two calls as an empty INI file whose writes are dropped, so every
 * oIni.GetString gives its default. tests/run.sh builds it and puts it on LD_LIBRARY_PATH. */
#include <stdint.h>

int GetPrivateProfileString(const uint16_t *section, const uint16_t *key, const uint16_t *def,
                            uint16_t *ret, int size, const uint16_t *path)
{
    int n = 0;
    while (def && def[n] && n < size - 1) {
        ret[n] = def[n];
        n++;
    }
    if (size > 0)
        ret[n] = 0;
    return n;
}

int WritePrivateProfileString(const uint16_t *section, const uint16_t *key, const uint16_t *value,
                              const uint16_t *path)
{
    return 1;
}
