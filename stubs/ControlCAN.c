/*
 * Stand-in for the USB-CAN adapter library ControlCAN.dll and the units on its bus: the ECU and
 * two bench boards. It is not a driver and reaches no hardware; built as libControlCAN.so beside
 * WindowsFormsApp1.exe, it answers each request the way the units do, from the bench outputs and
 * TPS values it stores. Every frame it takes (TX) or sends (RX) is written as one line to the
 * file that CANLOG names, else to standard error.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    unsigned int AccCode, AccMask, Reserved;
    unsigned char Filter, Timing0, Timing1, Mode;
} VCI_INIT_CONFIG;

typedef struct {
    unsigned int ID, TimeStamp;
    unsigned char TimeFlag, SendType, RemoteFlag, ExternFlag, DataLen;
    unsigned char Data[8], Reserved[3];
} VCI_CAN_OBJ;

#define QUEUE_SIZE 256

static int opened;
static unsigned short outputs[32], tps[2];
static VCI_CAN_OBJ queue[QUEUE_SIZE];
static int head, count;
/* The rest of a multi-frame reply, sent when the flow control frame comes. */
static unsigned char pending[64];
static int pendingLen;
static unsigned int pendingId;

static void log_frame(const char *dir, const VCI_CAN_OBJ *f)
{
    const char *path = getenv("CANLOG");
    FILE *out = path ? fopen(path, "a") : stderr;
    if (!out)
        return;
    fprintf(out, "%s %03x", dir, f->ID);
    for (int i = 0; i < f->DataLen && i < 8; i++)
        fprintf(out, " %02x", f->Data[i]);
    fprintf(out, "\n");
    if (path)
        fclose(out);
}

static void put(unsigned int id, const unsigned char *data, int len)
{
    VCI_CAN_OBJ *f = &queue[(head + count) % QUEUE_SIZE];
    memset(f, 0, sizeof *f);
    f->ID = id;
    f->DataLen = len;
    memcpy(f->Data, data, len);
    if (count < QUEUE_SIZE)
        count++;
    else
        head = (head + 1) % QUEUE_SIZE;
    log_frame("RX", f);
}

/* ISO 15765-2: a single frame when the payload fits, else a first frame now and the rest later. */
static void reply(unsigned int id, const unsigned char *p, int n)
{
    unsigned char f[8] = {0};
    if (n <= 7) {
        f[0] = n;
        memcpy(f + 1, p, n);
        put(id, f, n + 1);
        return;
    }
    f[0] = 0x10 | (n >> 8);
    f[1] = n & 0xff;
    memcpy(f + 2, p, 6);
    put(id, f, 8);
    pendingLen = n - 6;
    pendingId = id;
    memcpy(pending, p + 6, pendingLen);
}

static void send_consecutive(void)
{
    unsigned char f[8];
    for (int off = 0, sn = 1; off < pendingLen; sn++) {
        int n = pendingLen - off > 7 ? 7 : pendingLen - off;
        f[0] = 0x20 | (sn & 0x0f);
        memcpy(f + 1, pending + off, n);
        put(pendingId, f, n + 1);
        off += n;
    }
    pendingLen = 0;
}

static void answer(unsigned int id, const unsigned char *d, int len)
{
    unsigned char p[64];
    const unsigned char *q = d + 1;
    int n = d[0] & 0x0f;

    if ((d[0] >> 4) == 3) {
        if (pendingLen && pendingId == id + 8)
            send_consecutive();
        return;
    }
    if ((d[0] >> 4) != 0 || n == 0 || n > len - 1)
        return;

    if (q[0] == 0x0a) {
        reply(id + 8, q, n);
    } else if (q[0] == 0x0c && n >= 4) {
        outputs[(q[1] + (id == 0x703 ? 16 : 0)) % 32] = q[2] << 8 | q[3];
        memcpy(p, q, 4);
        p[0] = 0x4c;
        reply(id + 8, p, 4);
    } else if (q[0] == 0x21 && n >= 2 && q[1] == 0x04) {
        /* Engine speed and vehicle speed are measured from the VR and VSS outputs, x4. */
        p[0] = 0x61;
        p[1] = 0x04;
        for (int j = 0; j < 30; j++) {
            unsigned short w = j == 8 ? outputs[1] * 4 : j == 10 ? outputs[2] * 4 : outputs[j];
            p[2 + 2 * j] = w >> 8;
            p[3 + 2 * j] = w & 0xff;
        }
        reply(id + 8, p, 62);
    } else if (q[0] == 0x3b && n >= 6 && q[1] == 0x05) {
        tps[0] = q[2] << 8 | q[3];
        tps[1] = q[4] << 8 | q[5];
        p[0] = 0x7b;
        p[1] = 0x05;
        reply(id + 8, p, 2);
    } else if (q[0] == 0x21 && n >= 2 && q[1] == 0x05) {
        p[0] = 0x61;
        p[1] = 0x05;
        p[2] = tps[0] >> 8;
        p[3] = tps[0] & 0xff;
        p[4] = tps[1] >> 8;
        p[5] = tps[1] & 0xff;
        reply(id + 8, p, 6);
    } else {
        memcpy(p, q, n);
        p[0] += 0x40;
        reply(id + 8, p, n);
    }
}

unsigned int VCI_OpenDevice(unsigned int DevType, unsigned int DevIndex, unsigned int Reserved)
{
    opened = 1;
    return 1;
}

unsigned int VCI_CloseDevice(unsigned int DevType, unsigned int DevIndex)
{
    opened = 0;
    count = 0;
    pendingLen = 0;
    return 1;
}

unsigned int VCI_InitCAN(unsigned int DevType, unsigned int DevIndex, unsigned int CANIndex, VCI_INIT_CONFIG *pInitConfig)
{
    return 1;
}

unsigned int VCI_StartCAN(unsigned int DevType, unsigned int DevIndex, unsigned int CANIndex)
{
    return 1;
}

unsigned int VCI_Transmit(unsigned int DevType, unsigned int DevIndex, unsigned int CANIndex, VCI_CAN_OBJ *pSend, unsigned int Len)
{
    if (!opened)
        return 0;
    for (unsigned int i = 0; i < Len; i++) {
        log_frame("TX", &pSend[i]);
        if (pSend[i].ID >= 0x700 && pSend[i].ID <= 0x703 && pSend[i].DataLen > 0 && pSend[i].DataLen <= 8)
            answer(pSend[i].ID, pSend[i].Data, pSend[i].DataLen);
    }
    return Len;
}

unsigned int VCI_Receive(unsigned int DevType, unsigned int DevIndex, unsigned int CANIndex, VCI_CAN_OBJ *pReceive, unsigned int Len, int WaitTime)
{
    unsigned int n = 0;
    if (!opened)
        return 0;
    while (n < Len && count > 0) {
        pReceive[n++] = queue[head];
        head = (head + 1) % QUEUE_SIZE;
        count--;
    }
    return n;
}
