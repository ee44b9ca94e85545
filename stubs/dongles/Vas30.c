/* Stand-in for Vas30.dll, the network dongle library that 数据结构.Dog2Class imports. It is a
 * licence device and is not rebuilt: Login always fails, as with no dongle on the network. */
#include <stdint.h>

#if defined(__i386__)
#define DOG_API __attribute__((stdcall))
#else
#define DOG_API
#endif

uint16_t DOG_API Login(const char *syspath)
{
    (void)syspath;
    return 1;
}

uint16_t DOG_API CheckVer(const char *syspath, int *verType, const char *err)
{
    (void)syspath;
    (void)verType;
    (void)err;
    return 1;
}

uint16_t DOG_API Logout(void)
{
    return 0;
}
