/*
 * Stand-in for the 8024W card's driver pac_i8024W_UWP_x64.dll, a device driver that can't be
 * had off the controller. It is not the driver: it keeps each card's four output codes in
 * memory, so that pac8024W.cs and the screens run and can be tested here. On the controller the
 * program loads the real DLL.
 *
 * Build: gcc -shared -fPIC -o stubs/libpac_i8024W_UWP_x64.so stubs/pac_i8024W_UWP_x64.c
 * Setting: I8024W_SLOTS, the digits of the slots that hold a card (e.g. "03"); unset, slot 0.
 */
#include <stdlib.h>
#include <string.h>

#define STUB_LIB_VERSION 0x0100
#define STUB_FIRMWARE_VERSION 0x0102
#define CODE_MAX 32767

static short codes[8][4];

static int card_at(int slot)
{
    const char *slots = getenv("I8024W_SLOTS");
    if (slot < 0 || slot > 7)
        return 0;
    if (slots == NULL)
        return slot == 0;
    return strchr(slots, '0' + slot) != NULL;
}

static short *code_at(int slot, int ch)
{
    return card_at(slot) && ch >= 0 && ch < 4 ? &codes[slot][ch] : NULL;
}

static void write_code(short slot, short ch, short hData)
{
    short *code = code_at(slot, ch);
    if (code != NULL)
        *code = hData;
}

static int read_code(int slot, int ch)
{
    short *code = code_at(slot, ch);
    return code != NULL ? *code : 0;
}

static short to_code(float value, float full_scale)
{
    float scaled = value * CODE_MAX / full_scale;
    return (short)(scaled < 0 ? scaled - 0.5f : scaled + 0.5f);
}

short pac_i8024W_GetLibVersion(void)
{
    return STUB_LIB_VERSION;
}

void pac_i8024W_GetLibDate(unsigned char *libDate)
{
    strncpy((char *)libDate, __DATE__, 31);
    libDate[31] = 0;
}

short pac_i8024W_Initial(short slot)
{
    return card_at(slot) ? 0 : 1;
}

short pac_i8024W_GetFirmwareVersion(short slot)
{
    return card_at(slot) ? STUB_FIRMWARE_VERSION : 0;
}

void pac_i8024W_VoltageOut_Hex(short slot, short ch, short hData)
{
    write_code(slot, ch, hData);
}

void pac_i8024W_CurrentOut_Hex(short slot, short ch, short hData)
{
    write_code(slot, ch, hData);
}

void pac_i8024W_VoltageOut(short slot, short ch, float fData)
{
    write_code(slot, ch, to_code(fData, 10.0f));
}

void pac_i8024W_CurrentOut(short slot, short ch, float fData)
{
    write_code(slot, ch, to_code(fData, 20.0f));
}

int pac_i8024W_VoltageOut_Hex_Readback(int slot, int ch)
{
    return read_code(slot, ch);
}

int pac_i8024W_CurrentOut_Hex_Readback(int slot, int ch)
{
    return read_code(slot, ch);
}

float pac_i8024W_VoltageOut_Readback(int slot, int ch)
{
    return read_code(slot, ch) * 10.0f / CODE_MAX;
}

float pac_i8024W_CurrentOut_Readback(int slot, int ch)
{
    return read_code(slot, ch) * 20.0f / CODE_MAX;
}

void pac_i8024W_ReadVoltageGain(int slot, int ch, int *vMax, int *vMin)
{
    *vMax = CODE_MAX;
    *vMin = -CODE_MAX - 1;
}

void pac_i8024W_ReadCurrentGain(int slot, int ch, int *iMax, int *iMin)
{
    *iMax = CODE_MAX;
    *iMin = 0;
}

void I8024_ReadGainOffsetInfo(int slot, int ch, int type, float *gain, float *offset)
{
    *gain = 1.0f;
    *offset = 0.0f;
}
