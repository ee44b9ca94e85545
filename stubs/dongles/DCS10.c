/* Stand-in for DCS10.DLL, the dongle library that 数据结构.ConnRef imports. It is a licence
 * device and is not rebuilt: CheckVer always refuses, as with no dongle attached. */
#include <stdlib.h>
#include <string.h>

#if defined(__i386__)
#define DOG_API __attribute__((stdcall))
#else
#define DOG_API
#endif

int DOG_API CheckVer(const char *syspath, int *verType, char **err)
{
    (void)syspath;
    *verType = 0;
    *err = strdup("未找到加密狗");
    return 0;
}
