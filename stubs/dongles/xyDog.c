/* Stand-in for xyDog.dll, the dongle library that 数据结构.xyDogClass imports. It is a licence
 * device and is not rebuilt: it never answers the product ID that a query carries in its low 16
 * bits, and its queries fail, leaving the caller's string as it was. */
#include <stdint.h>
#include <stdlib.h>

#if defined(__i386__)
#define DOG_API __attribute__((stdcall))
#else
#define DOG_API
#endif

#define DOG_NOT_FOUND 0xFFFF

uint16_t DOG_API ProductVaild(char **str)
{
    long long query = *str ? atoll(*str) : 0;
    return (uint16_t)((query & 0xFFFF) + 1);
}

uint16_t DOG_API ProductFunct(char **value)
{
    (void)value;
    return DOG_NOT_FOUND;
}

uint16_t DOG_API ProductModule(char **value)
{
    (void)value;
    return DOG_NOT_FOUND;
}

void DOG_API ExitApp(void)
{
}
