/*
 * Stand-in for the native libraries of the USB tools (KessCommand.dll, LoaderCommand.dll,
 * XCoreCommand.dll, KessV2FamTable.dll, KTagFamTable.dll) and for the few Windows entry points
 * that the code calls (user32.dll, uxtheme.dll), so that the project's code runs here under Mono.
 * It is plain: there is no real device behind it. It simulates a KESS (GOS "6.012") and a KTAG
 * (TOS "10.012"); string fields are NUL-padded and calls answer with their success code.
 *
 * What the code hands the tools is kept in memory for the process and given back where the code
 * reads it: the KESS card's files by folder (MMC_*), its logs, the file exchanged with it and
 * the Genius items and data; the protocols and plugins sent to either tool, as the report lines
 * "<folder><name>;<CRC-32 of the bytes>"; the KTAG's plugin and its micro, flash and eeprom
 * sections. Signatures, scrambling, certificate and exchange packets, conversions and checksums
 * are computed from their input. There is no ECU, protocol or file format behind any of it, and
 * the family tables are empty (their rows are the maker's data).
 *
 * The tools' licence answers unpaid: no vehicle class, no abilitation and no uses left, with the
 * use counter on, so the code finds a locked tool. No setting, file or uploaded licence changes
 * that; only a test's own call of ksuite_stub_set_paid (which the code never imports) sets a paid
 * licence, for its own process.
 *
 * Buffers handed out through out IntPtr stay valid until the next call that hands out the same
 * thing; strings returned as LPStr are malloc'ed (the marshaller frees them). No xCore key is
 * plugged in.
 *
 * KSUITE_STUB_DEVICES says what is plugged in: none, kess, ktag or both (default kess), or a
 * comma-separated list with one word a tool, e.g. "kess,kess" for two KESS; "unlisted" makes the
 * device listing fail. It is read at each call.
 *
 * Build: gcc -shared -fPIC -O0 -o libksuitestub.so ksuite_devices.c
 * KSuiteCommon.dll.config maps the DLL names onto libksuitestub.so.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define EXPORT __attribute__((visibility("default")))

#define STUB_SUCCESS 0
#define STUB_NO_DEVICE 1          /* connect/info on a tool that is not plugged in */
#define STUB_NO_XCORE_KEY (-1)    /* any xCore call: no key is plugged in */

#define KESS_LOCATION_ID 0x1011u
#define KTAG_LOCATION_ID 0x1021u
#define KESS_SERIAL_NUMBER 0x00012345u
#define KTAG_SERIAL_NUMBER 0x0002345Au

/* Slot types of GetDevicesInfoList (KESSCommunication.DeviceTypeDLL). */
#define DEVICE_TYPE_KESS 1u
#define DEVICE_TYPE_LOADER 2u

/* Licence: the limit of the use counter; the contracts have the counter on (KV2_COUNTERENABLED,
   LOADER_COUNTERENABLED) and, when a test set a paid licence, cars (KV2_AUTOCONTRACTENABLED,
   LOADER_AUTOCONTRACTENABLED). */
#define COUNTER_LIMIT 100
#define KESS_COUNTER_ON 0x4000
#define KTAG_COUNTER_ON 0x8000
#define KESS_CARS 0x0008
#define KTAG_CARS 0x0001

#define CERT_PACKET_SIZE 256
#define EXCHANGE_PACKET_SIZE 36
#define MAX_CARD_FILES 64
#define MAX_REPORT_LINES 64
#define REPORT_LINE_SIZE 160
#define MAX_GENIUS_ITEMS 64

/* ---------------------------------------------------------------- which tools are plugged */

/* How many tools of a kind ("kess" or "ktag") are plugged in. */
static int plugged(const char *tool)
{
    const char *v = getenv("KSUITE_STUB_DEVICES");
    size_t n = strlen(tool);
    int count = 0;
    if (v == NULL || *v == '\0')
        return strcmp(tool, "kess") == 0;
    if (strcmp(v, "both") == 0)
        return 1;
    while (*v != '\0')
    {
        if (strncmp(v, tool, n) == 0 && (v[n] == ',' || v[n] == '\0'))
            count++;
        while (*v != '\0' && *v++ != ',')
            ;
    }
    return count;
}

static int kess_plugged(void) { return plugged("kess") > 0; }
static int ktag_plugged(void) { return plugged("ktag") > 0; }

static char *new_string(const char *s)
{
    char *r = malloc(strlen(s) + 1);
    strcpy(r, s);
    return r;
}

/* ---------------------------------------------------------------- kept bytes and computations */

/* Bytes the code handed over, kept until replaced. */
typedef struct
{
    uint8_t *data;
    uint32_t size;
} block;

static const block no_bytes;

static void keep(block *b, const uint8_t *p, uint32_t n)
{
    free(b->data);
    b->size = (p == NULL) ? 0 : n;
    b->data = malloc(b->size + 1);
    if (p != NULL)
        memcpy(b->data, p, n);
}

/* Gives kept bytes through the out pointers: none when nothing is kept. */
static void give(const block *b, void **p, uint32_t *n)
{
    *p = b->size != 0 ? b->data : NULL;
    *n = b->size;
}

/* XORs a stream drawn from a key onto the bytes (a linear congruential generator): applied twice
   with the same key it gives the bytes back. */
static void xor_stream(uint8_t *p, size_t n, uint32_t key)
{
    while (p != NULL && n-- > 0)
    {
        key = key * 1664525u + 1013904223u;
        *p++ ^= (uint8_t)(key >> 24);
    }
}

/* Bytes drawn from a key. */
static void *drawn(uint8_t *p, size_t n, uint32_t key)
{
    memset(p, 0, n);
    xor_stream(p, n, key);
    return p;
}

/* Mixes what the code sends to a tool into all that it has received (FNV-1a). */
static void receive(uint32_t *received, const void *p, size_t n)
{
    const uint8_t *b = p;
    while (b != NULL && n-- > 0)
        *received = (*received ^ *b++) * 16777619u;
}

static uint32_t crc32_of(const uint8_t *p, size_t n)
{
    uint32_t crc = 0xFFFFFFFFu;
    int k;
    while (p != NULL && n-- > 0)
        for (crc ^= *p++, k = 0; k < 8; k++)
            crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
    return ~crc;
}

/* ---------------------------------------------------------------- licence */

/* Uses left on a paid licence; 0 is the unpaid state. Only ksuite_stub_set_paid changes it. */
static uint8_t paid_uses;

static uint16_t contracts(uint16_t counter_on, uint16_t cars)
{
    return counter_on | (paid_uses != 0 ? cars : 0);
}

/* ---------------------------------------------------------------- report lines */

typedef struct
{
    char lines[MAX_REPORT_LINES][REPORT_LINE_SIZE];
    int count;
    char text[MAX_REPORT_LINES * (REPORT_LINE_SIZE + 2)];
} report;

/* Adds the line of a file sent to a tool, replacing the line of an earlier file of that name. */
static void report_add(report *r, const char *folder, const char *name, const uint8_t *p, int32_t n)
{
    char line[REPORT_LINE_SIZE];
    int i;
    snprintf(line, sizeof(line), "%s%s;%08X", folder, name, crc32_of(p, n > 0 ? n : 0));
    for (i = 0; i < r->count && strncasecmp(r->lines[i], line, strlen(folder) + strlen(name) + 1) != 0; i++)
        ;
    if (i == MAX_REPORT_LINES)
        return;
    strcpy(r->lines[i], line);
    if (i == r->count)
        r->count++;
}

static void report_give(report *r, void **p, int32_t *n)
{
    int i;
    r->text[0] = '\0';
    for (i = 0; i < r->count; i++)
        strcat(strcat(r->text, r->lines[i]), "\r\n");
    *p = r->count != 0 ? r->text : NULL;
    *n = (int32_t)strlen(r->text);
}

/* ---------------------------------------------------------------- marshalled structures */

/* KESSCommunication.s_DeviceInfo (sequential, default packing, 1-byte chars, VariantBool). */
typedef struct
{
    char GosVersion[8];
    uint32_t KessSerialNumber;
    char ABLFileName[14];
    char ClientCode[6];
    char GroupCode[6];
    uint8_t CID[32];
    uint8_t BootMD5[16];
    uint32_t FTDISerial;
    int16_t IsSlave;
    uint16_t KessSpinCode;
    uint32_t BootVersion;
    uint32_t BootPassword;
} kess_device_info;

/* KTAGCommunication.s_DeviceInfo. */
typedef struct
{
    char TosVersion[8];
    uint32_t LoaderSerialNumber;
    char ClientCode[6];
    char GroupCode[6];
    uint8_t CID[32];
    uint32_t FTDISerialNumber;
    int16_t IsSlave;
} ktag_device_info;

/* s_K_TABLEDATA, passed by value. */
typedef struct
{
    int32_t ID;
    char Description[255];
    char Info[255];
    char Help[255];
    int32_t KessFam;
    int32_t GeniusFam;
    int32_t PlugIn;
} kess_table_data;

/* XCORECommunication.XCORE_ABL_DATA (Pack = 1). */
#pragma pack(push, 1)
typedef struct
{
    uint32_t KessSN;
    char CodCli[6];
    uint32_t RemainingTime;
} xcore_abl_data;
#pragma pack(pop)

/* Rectangle of DrawThemeParentBackground. */
typedef struct
{
    int32_t X, Y, Width, Height;
} rectangle;

/* ---------------------------------------------------------------- static buffers and state */

static uint8_t cert_packet[CERT_PACKET_SIZE];
static uint8_t exchange_packet[EXCHANGE_PACKET_SIZE];
/* Family and block tables: larger than s_KF (2444 bytes), s_KB (2408) and s_LF. */
static uint8_t kess_fam_table[4096];
static uint8_t kess_block_table[4096];
static uint8_t loader_fam_table[4096];
static int device_notification;

/* All that each tool has received of the certificate and exchange packets (FNV-1a basis). */
static uint32_t kess_received = 2166136261u;
static uint32_t ktag_received = 2166136261u;

/* The KESS card: files by folder and name (a folder exists as the folder of its files). */
typedef struct
{
    char folder[200];
    char name[64];
    block bytes;
} card_file;

static card_file card[MAX_CARD_FILES];
static int card_files;
static char card_folder[200];
static int card_found;

static report kess_report;
static block kess_logs;
static block kess_exchanged_file;
static block kess_converted;
static char *genius_items[MAX_GENIUS_ITEMS];
static uint32_t genius_item_count;
static block genius_data;

static report ktag_report;
static uint16_t ktag_plugin;
/* Sections 1 to 3: micro, flash, eeprom. */
static block ktag_sections[3];

/* ================================================================ KessCommand.dll */

EXPORT int32_t GetDevicesInfoList(uint32_t *DeviceLocIds)
{
    const char *v = getenv("KSUITE_STUB_DEVICES");
    int slot = 0;
    int i;
    if (v != NULL && strcmp(v, "unlisted") == 0)
        return 0;
    /* A second tool of a kind gets the next location ID. */
    for (i = 0; i < plugged("kess"); i++, slot++)
    {
        DeviceLocIds[slot * 2] = KESS_LOCATION_ID + i;
        DeviceLocIds[slot * 2 + 1] = DEVICE_TYPE_KESS;
    }
    for (i = 0; i < plugged("ktag"); i++, slot++)
    {
        DeviceLocIds[slot * 2] = KTAG_LOCATION_ID + i;
        DeviceLocIds[slot * 2 + 1] = DEVICE_TYPE_LOADER;
    }
    return 1;
}

EXPORT int32_t KESS_Connect(void)
{
    return kess_plugged() ? STUB_SUCCESS : STUB_NO_DEVICE;
}

EXPORT int32_t KESS_ConnectID(uint32_t LocationID)
{
    return (kess_plugged() && LocationID == KESS_LOCATION_ID) ? STUB_SUCCESS : STUB_NO_DEVICE;
}

EXPORT int32_t KESS_Disconnect(void) { return STUB_SUCCESS; }
EXPORT int32_t KESS_Reset(void) { return STUB_SUCCESS; }

EXPORT void KESS_Info(kess_device_info *Info)
{
    if (!kess_plugged())
        return;
    memset(Info, 0, sizeof(*Info));
    strncpy(Info->GosVersion, "6.012", sizeof(Info->GosVersion));
    Info->KessSerialNumber = KESS_SERIAL_NUMBER;
}

EXPORT int32_t KESS_StartProtocol(int32_t Protocol) { return STUB_SUCCESS; }
EXPORT int32_t KESS_GetVoltage(float *Volt) { return STUB_SUCCESS; }
EXPORT int32_t KESS_GetStatus(void *pAS) { return STUB_SUCCESS; }

EXPORT int32_t KESS_GetElement(uint16_t Status, int32_t Param2, uint16_t *type, uint16_t *code,
                               uint8_t *pText1, uint8_t *pText2)
{
    return STUB_SUCCESS;
}

EXPORT int32_t KESS_SetCommand(int32_t Cmd, int32_t Param1, int32_t Param2) { return STUB_SUCCESS; }
EXPORT void KESS_Sign(uint8_t *pSign, uint32_t pSize, uint32_t Seed) { drawn(pSign, pSize, Seed); }

static int in_card_folder(int i) { return strcasecmp(card[i].folder, card_folder) == 0; }

EXPORT void MMC_ImportFile(const char *FileName, const uint8_t *pFile, uint32_t FileSize)
{
    int i;
    for (i = 0; i < card_files && !(in_card_folder(i) && strcasecmp(card[i].name, FileName) == 0); i++)
        ;
    if (i == MAX_CARD_FILES)
        return;
    if (i == card_files)
    {
        card_files++;
        strcpy(card[i].folder, card_folder);
        snprintf(card[i].name, sizeof(card[i].name), "%s", FileName);
    }
    keep(&card[i].bytes, pFile, FileSize);
}

/* Folders exist as the folders of their files. */
EXPORT void MMC_CreateDirectory(const char *DirectoryName) {}

EXPORT void MMC_SetCurrentDirectory(const char *DirectoryName)
{
    size_t n;
    snprintf(card_folder, sizeof(card_folder), "%s", DirectoryName);
    for (n = strlen(card_folder); n > 0 && card_folder[n - 1] == '\\'; n--)
        card_folder[n - 1] = '\0';
}

static int32_t card_find(int from)
{
    for (card_found = from; card_found < card_files && !in_card_folder(card_found); card_found++)
        ;
    return card_found < card_files;
}

/* Lists every file of the current folder (the code asks for "*.*"). */
EXPORT int32_t MMC_FindFirst(const char *Path) { return card_find(0); }
EXPORT int32_t MMC_FindNext(void) { return card_find(card_found + 1); }
EXPORT uint32_t MMC_GetSize(void) { return card_found < card_files ? card[card_found].bytes.size : 0; }
EXPORT char *MMC_GetName(void) { return new_string(card_found < card_files ? card[card_found].name : ""); }

/* The code hands the name as a char array with no terminator: the file is the one of the current
   folder whose name is the longest that starts the array. Error is 1 when there is none. */
EXPORT void MMC_ExportFile(const char *FileName, uint8_t *pFile, uint32_t FileSize, uint8_t *Error)
{
    int i, found = -1;
    for (i = 0; i < card_files; i++)
        if (in_card_folder(i) && strncasecmp(FileName, card[i].name, strlen(card[i].name)) == 0 &&
            (found < 0 || strlen(card[i].name) > strlen(card[found].name)))
            found = i;
    *Error = found < 0;
    if (found >= 0)
        memcpy(pFile, card[found].bytes.data, FileSize < card[found].bytes.size ? FileSize : card[found].bytes.size);
}

EXPORT void CreateReport(void) {}
EXPORT int32_t KESS_WaitForFirmware(int32_t Seconds) { return STUB_SUCCESS; }
EXPORT void KESS_Purge(void) {}
EXPORT void AlienExchangeFileName(const uint8_t *FileName) {}
EXPORT int32_t KESS_CertPresent(void) { return STUB_SUCCESS; }
EXPORT int32_t KESS_SetCertOffline(int32_t offline) { return STUB_SUCCESS; }

/* The packets a tool hands out are drawn from all that it has received. */
EXPORT int32_t KESS_GetCertD1(uint16_t Mode, void **pCertD1, uint32_t *SizeD1)
{
    receive(&kess_received, &Mode, sizeof(Mode));
    *pCertD1 = drawn(cert_packet, CERT_PACKET_SIZE, kess_received);
    *SizeD1 = CERT_PACKET_SIZE;
    return STUB_SUCCESS;
}

EXPORT int32_t KESS_GetCertD2(uint16_t Mode, const uint8_t *pCertS1, uint32_t SizeS1,
                              void **pCertD2, uint32_t *SizeD2)
{
    receive(&kess_received, pCertS1, SizeS1);
    *pCertD2 = drawn(cert_packet, CERT_PACKET_SIZE, kess_received);
    *SizeD2 = CERT_PACKET_SIZE;
    return STUB_SUCCESS;
}

EXPORT int32_t KESS_CloseCert(uint16_t Mode, const uint8_t *pCertS2, uint32_t SizeS2)
{
    receive(&kess_received, pCertS2, SizeS2);
    return STUB_SUCCESS;
}

EXPORT int32_t KESS_ServerPresent(void) { return STUB_SUCCESS; }

EXPORT int32_t KESS_ServerExchangeDataIn(void **pBuf, uint32_t *bufSize)
{
    *pBuf = drawn(exchange_packet, EXCHANGE_PACKET_SIZE, kess_received);
    *bufSize = EXCHANGE_PACKET_SIZE;
    return STUB_SUCCESS;
}

EXPORT int32_t KESS_ServerExchangeDataOut(const uint8_t *pBuf, uint32_t bufSize)
{
    receive(&kess_received, pBuf, bufSize);
    return STUB_SUCCESS;
}

EXPORT int32_t KESS_ServerExchangeWait(void) { return STUB_SUCCESS; }
EXPORT int32_t KESS_UpdateGOS(const uint8_t *pGOS, uint32_t GosSize) { return STUB_SUCCESS; }
EXPORT int32_t KESS_UpdateGOS4037(const uint8_t *GOS, int32_t Size) { return STUB_SUCCESS; }
EXPORT int32_t KESS_UpdateABL(const uint8_t *ABL, int32_t Size) { return STUB_SUCCESS; }

EXPORT void KESS_DownloadReport(void **pReport, int32_t *Size) { report_give(&kess_report, pReport, Size); }

/* The logs are the one block last handed to KESS_UpdateLogFiles, log number 1. */
EXPORT void KESS_DownloadLogFiles(void **pLog, int32_t *Size) { give(&kess_logs, pLog, (uint32_t *)Size); }

EXPORT void KESS_DownloadSDFiles(const char *SWPath, const char *SDPath) {}

/* A protocol file is reported under the name the code sent: .DAT files in \System\Crp, the
   others in \System\Protocol. */
EXPORT int32_t KESS_UpdateProtocol(const char *fwName, const char *fwExt, const uint8_t *pFile, int32_t FileSize)
{
    report_add(&kess_report, strcasecmp(fwExt, ".DAT") == 0 ? "\\System\\Crp\\" : "\\System\\Protocol\\",
               fwName, pFile, FileSize);
    return STUB_SUCCESS;
}

EXPORT void KESS_UpdateCRP0063(const uint8_t *Crp, int32_t Size)
{
    report_add(&kess_report, "\\System\\Crp\\", "CRP0063", Crp, Size);
}

EXPORT int32_t KESS_UpdatePlugin(const char *ImportName, const uint8_t *pPlugin, int32_t PluginSize)
{
    report_add(&kess_report, "\\System\\Plugin\\", ImportName, pPlugin, PluginSize);
    return 1;
}

EXPORT void KESS_UpdateLogFiles(const uint8_t *pLog, int32_t Size) { keep(&kess_logs, pLog, Size); }

/* Unpaid: no ABL is given. */
EXPORT int32_t KESS_GetFamABL(void **pAbl, uint32_t *ulAblSize)
{
    *pAbl = NULL;
    *ulAblSize = 0;
    return STUB_SUCCESS;
}

EXPORT int32_t KESS_GetTicketABL(uint16_t *Ticket) { return STUB_SUCCESS; }

/* The code hands 1024 abilitation bytes. */
EXPORT int32_t KESS_GetOptionsABL(uint16_t *Options, uint8_t *Abilitations)
{
    *Options = contracts(KESS_COUNTER_ON, KESS_CARS);
    memset(Abilitations, paid_uses != 0, 1024);
    return STUB_SUCCESS;
}

EXPORT int32_t KESS_GetCounterABL(uint8_t *Threshold, uint8_t *Counter)
{
    *Threshold = COUNTER_LIMIT;
    *Counter = paid_uses;
    return STUB_SUCCESS;
}

EXPORT int32_t KESS_ReadLog(int32_t Index, void **pLog, int32_t *Size)
{
    give(Index == 1 ? &kess_logs : &no_bytes, pLog, (uint32_t *)Size);
    return *Size != 0;
}

EXPORT int32_t KESS_ReadInfoLog(int32_t Index, void **pLog, int32_t *Size)
{
    *pLog = NULL;
    *Size = 0;
    return 0;
}

EXPORT int32_t KESS_GetRecordABL(uint8_t N, uint8_t *Record, uint8_t L) { return STUB_SUCCESS; }
EXPORT void KESS_SetTimeDate(void) {}
EXPORT int32_t KESS_GetLastLogNum(void) { return kess_logs.size != 0; }
EXPORT int32_t KESS_IsFlashLogSaved(void) { return 1; }
EXPORT int32_t KESS_SaveFlashLog(void) { return 1; }

/* The file exchanged with the tool: the last one imported is the one exported. */
EXPORT void KESS_ExportFile(void **pBuffer, uint32_t *Size) { give(&kess_exchanged_file, pBuffer, Size); }

EXPORT void KESS_ImportFileEx(const uint8_t *pFile, uint32_t ulFileSize, const char *pucFileName)
{
    keep(&kess_exchanged_file, pFile, ulFileSize);
}

EXPORT void KESS_ImportFile(const uint8_t *pFile, uint32_t ulFileSize) { keep(&kess_exchanged_file, pFile, ulFileSize); }
EXPORT void KESS_GetFileInfo(int32_t protocol, const uint8_t *pFile, int32_t fileSize, void *IDFile) {}
/* Scrambling XORs a stream drawn from the key: descrambling with the same key undoes it. */
EXPORT void KESS_DeScrambleFile(uint8_t *pData, int32_t Size, uint32_t Key) { xor_stream(pData, Size > 0 ? Size : 0, Key); }
EXPORT void KESS_ScrambleFile(uint8_t *pData, int32_t Size, uint32_t Key) { xor_stream(pData, Size > 0 ? Size : 0, Key); }
EXPORT char *KESS_GetFileID(int32_t protocol) { return new_string(""); }

/* Genius container: its items and its data. Its file is its data (there is no file format here). */
EXPORT uint16_t Genius_GetClassVersion(void) { return 0; }
EXPORT uint32_t Genius_GetNumberOfItems(void) { return genius_item_count; }

EXPORT void Genius_Initialize(void)
{
    for (; genius_item_count > 0; genius_item_count--)
    {
        free(genius_items[genius_item_count - 1]);
        genius_items[genius_item_count - 1] = NULL;
    }
    keep(&genius_data, NULL, 0);
}

/* The code hands the item as a char array with no terminator: it is read up to the first NUL. */
EXPORT int32_t Genius_AddItem(uint32_t dwIndex, const char *sItem)
{
    if (dwIndex >= MAX_GENIUS_ITEMS)
        return 0;
    free(genius_items[dwIndex]);
    genius_items[dwIndex] = strndup(sItem, 255);
    if (dwIndex >= genius_item_count)
        genius_item_count = dwIndex + 1;
    return 1;
}

EXPORT int32_t Genius_SetData(const uint8_t *pData, uint32_t dwDataSize)
{
    keep(&genius_data, pData, dwDataSize);
    return 1;
}

EXPORT int32_t Genius_LoadInfo(const uint8_t *pBuffer, uint32_t dwBufferSize) { return 1; }

EXPORT int32_t Genius_LoadFile(const uint8_t *pFile, uint32_t dwFileSize)
{
    keep(&genius_data, pFile, dwFileSize);
    return STUB_SUCCESS;
}

EXPORT uint16_t Genius_GetHeaderVersion(void) { return 0; }

EXPORT char *Genius_GetItem(uint32_t dwIndex)
{
    return new_string(dwIndex < genius_item_count && genius_items[dwIndex] != NULL ? genius_items[dwIndex] : "");
}

EXPORT uint32_t Genius_GetDataSize(void) { return genius_data.size; }

EXPORT int32_t Genius_SaveData(uint8_t *pData)
{
    memcpy(pData, genius_data.data, genius_data.size);
    return 1;
}

EXPORT uint32_t Genius_GetFileSize(void) { return genius_data.size; }
EXPORT int32_t Genius_SaveFile(uint8_t *pFile) { return Genius_SaveData(pFile); }
EXPORT int32_t Genius_CheckData(void) { return genius_data.size != 0; }

/* ================================================================ LoaderCommand.dll */

EXPORT int32_t LOADER_Connect(void)
{
    return ktag_plugged() ? STUB_SUCCESS : STUB_NO_DEVICE;
}

EXPORT int32_t LOADER_ConnectID(uint32_t LocationID)
{
    return (ktag_plugged() && LocationID == KTAG_LOCATION_ID) ? STUB_SUCCESS : STUB_NO_DEVICE;
}

EXPORT int32_t LOADER_Disconnect(void) { return STUB_SUCCESS; }
EXPORT int32_t LOADER_Reset(void) { return STUB_SUCCESS; }

EXPORT int32_t LOADER_Info(ktag_device_info *Info)
{
    if (!ktag_plugged())
        return STUB_NO_DEVICE;
    memset(Info, 0, sizeof(*Info));
    strncpy(Info->TosVersion, "10.012", sizeof(Info->TosVersion));
    Info->LoaderSerialNumber = KTAG_SERIAL_NUMBER;
    return STUB_SUCCESS;
}

EXPORT void LOADER_SetDateTime(void) {}
EXPORT int32_t LOADER_WaitForFirmware(int32_t Seconds) { return STUB_SUCCESS; }
EXPORT void LOADER_Purge(void) {}
EXPORT void LOADER_GetSign(uint8_t *pSign, uint32_t pSize, uint32_t Seed) { drawn(pSign, pSize, Seed); }
EXPORT int32_t LOADER_CertPresent(void) { return STUB_SUCCESS; }

EXPORT int32_t LOADER_GetCertD1(uint16_t Mode, void **pCertD1, uint32_t *SizeD1, int32_t TransIter, int32_t Index)
{
    receive(&ktag_received, &Mode, sizeof(Mode));
    *pCertD1 = drawn(cert_packet, CERT_PACKET_SIZE, ktag_received);
    *SizeD1 = CERT_PACKET_SIZE;
    return STUB_SUCCESS;
}

EXPORT int32_t LOADER_GetCertD2(uint16_t Mode, const uint8_t *pCertS1, uint32_t SizeS1,
                                void **pCertD2, uint32_t *SizeD2, int32_t TransIter, int32_t Index)
{
    receive(&ktag_received, pCertS1, SizeS1);
    *pCertD2 = drawn(cert_packet, CERT_PACKET_SIZE, ktag_received);
    *SizeD2 = CERT_PACKET_SIZE;
    return STUB_SUCCESS;
}

EXPORT int32_t LOADER_CloseCert(uint16_t Mode, const uint8_t *pCertS2, uint32_t SizeS2, int32_t TransIter, int32_t Index)
{
    receive(&ktag_received, pCertS2, SizeS2);
    return STUB_SUCCESS;
}

EXPORT int32_t LOADER_ServerExchangeDataIn(void **pBuf, uint32_t *bufSize)
{
    *pBuf = drawn(exchange_packet, EXCHANGE_PACKET_SIZE, ktag_received);
    *bufSize = EXCHANGE_PACKET_SIZE;
    return STUB_SUCCESS;
}

EXPORT int32_t LOADER_ServerExchangeDataOut(const uint8_t *pBuf, uint32_t bufSize)
{
    receive(&ktag_received, pBuf, bufSize);
    return STUB_SUCCESS;
}

EXPORT int32_t LOADER_ServerExchangeWait(void) { return STUB_SUCCESS; }

EXPORT int32_t LOADER_GetCounterABL(uint8_t *MaxCount, uint8_t *TotalCount)
{
    *MaxCount = COUNTER_LIMIT;
    *TotalCount = paid_uses;
    return STUB_SUCCESS;
}

EXPORT int32_t LOADER_GetAbilitationsABL(uint8_t *Abilitations, uint32_t Size)
{
    memset(Abilitations, paid_uses != 0, Size);
    return STUB_SUCCESS;
}

EXPORT int32_t LOADER_GetContractsABL(uint16_t *Contracts)
{
    *Contracts = contracts(KTAG_COUNTER_ON, KTAG_CARS);
    return STUB_SUCCESS;
}

EXPORT int32_t LOADER_UpdateABL(const uint8_t *ABL, int32_t Size) { return STUB_SUCCESS; }
EXPORT int32_t LOADER_ExportABL(void) { return STUB_SUCCESS; }
EXPORT int32_t LOADER_UpdateTOS(const uint8_t *pTOS, uint32_t TosSize) { return STUB_SUCCESS; }

EXPORT int32_t LOADER_UpdateProtocol(const char *fwName, const char *fwExt, const uint8_t *pFile, int32_t FileSize)
{
    report_add(&ktag_report, "\\System\\Protocol\\", fwName, pFile, FileSize);
    return STUB_SUCCESS;
}

EXPORT void LOADER_DownloadReport(void **pReport, int32_t *Size) { report_give(&ktag_report, pReport, Size); }

/* A backup has no format here: it is kept whole as the micro section. */
EXPORT int32_t LOADER_ImportBackup(const uint8_t *pBackup, int32_t Size)
{
    keep(&ktag_sections[0], pBackup, Size);
    return STUB_SUCCESS;
}

EXPORT int32_t LOADER_ExportIndex(void) { return STUB_SUCCESS; }

EXPORT int32_t LOADER_DLExportSection(uint8_t Section, void **pSection, uint32_t *Size)
{
    give(Section >= 1 && Section <= 3 ? &ktag_sections[Section - 1] : &no_bytes, pSection, Size);
    return STUB_SUCCESS;
}

EXPORT int32_t LOADER_ECUInfo(int32_t Mode, void *IDFile) { return STUB_SUCCESS; }

/* No plugin is installed: the first call succeeds (returns false) and the list ends at once. */
EXPORT int32_t LOADER_GetFirstPlugin(void) { return 0; }

EXPORT int32_t LOADER_GetNextPlugin(void **pInfo, uint32_t *InfoSize)
{
    *pInfo = NULL;
    *InfoSize = 0;
    return 1;
}

EXPORT int32_t LOADER_LoadMicroLib(void) { return STUB_SUCCESS; }
EXPORT int32_t LOADER_WaitMessageToSW(uint32_t *Timeout) { return STUB_SUCCESS; }

EXPORT int32_t LOADER_CallFamilyFnc(int32_t Fnc, int32_t Type, uint32_t *StatusNr, uint32_t *Timeout,
                                    void **pMessage, uint32_t *MessageSize)
{
    *pMessage = NULL;
    *MessageSize = 0;
    return STUB_SUCCESS;
}

EXPORT int32_t LOADER_ConnectECU(void) { return STUB_SUCCESS; }
EXPORT int32_t LOADER_DisconnectECU(void) { return STUB_SUCCESS; }
EXPORT int32_t LOADER_SetMode(int32_t Mode) { return STUB_SUCCESS; }
EXPORT int32_t LOADER_IdentifyMicro(void *InfoMicro) { return STUB_SUCCESS; }
EXPORT int32_t LOADER_IdentifyExtFlash(void *InfoExtFlash) { return STUB_SUCCESS; }

EXPORT int32_t LOADER_IdentifyPlugin(uint8_t Mode, uint16_t *Plugin)
{
    *Plugin = ktag_plugin;
    return STUB_SUCCESS;
}

/* The message number is the error code itself. */
EXPORT int32_t LOADER_IDSERROR(int32_t Error) { return Error; }

EXPORT int32_t LOADER_SetPlugin(uint16_t ProtocolCode, uint16_t Plugin)
{
    ktag_plugin = Plugin;
    return STUB_SUCCESS;
}

EXPORT int32_t LOADER_WriteMicro(const uint8_t *pMicro, int32_t MicroSize, const uint8_t *pDiag, int32_t DiagSize)
{
    keep(&ktag_sections[0], pMicro, MicroSize);
    return STUB_SUCCESS;
}

EXPORT int32_t LOADER_WriteFlash(const uint8_t *pFlash, int32_t FlashSize)
{
    keep(&ktag_sections[1], pFlash, FlashSize);
    return STUB_SUCCESS;
}

EXPORT int32_t LOADER_WriteEeprom(const uint8_t *pEeprom, int32_t EepromSize)
{
    keep(&ktag_sections[2], pEeprom, EepromSize);
    return STUB_SUCCESS;
}

/* ================================================================ XCoreCommand.dll */

/* FindKey: 0 means that no key is plugged in. */
EXPORT int32_t XCORE_FindKey(const char *label) { return 0; }
EXPORT int32_t XCORE_AlienKey_LoadAPP_Resource(const uint8_t *XCR_App, int32_t appSize) { return STUB_NO_XCORE_KEY; }
EXPORT int32_t XCORE_OpenSession(void) { return STUB_NO_XCORE_KEY; }
EXPORT int32_t XCORE_CloseSession(void) { return STUB_NO_XCORE_KEY; }
EXPORT int32_t XCORE_GetKeySerialNumber(uint8_t *keySn) { return STUB_NO_XCORE_KEY; }
EXPORT int32_t XCORE_GetInfoABL(xcore_abl_data *infoAbl) { return STUB_NO_XCORE_KEY; }
EXPORT int32_t XCORE_GetKeyFirmwareVer(uint8_t *fmwVer) { return STUB_NO_XCORE_KEY; }
EXPORT int32_t XCORE_GetTimeRemaining(uint64_t *time) { return STUB_NO_XCORE_KEY; }

EXPORT int32_t XCORE_SendD1_ReceiveS1(const uint8_t *bufD1, int32_t bufD1Size, const char *prtName,
                                      uint8_t *bufS1, int32_t *bufS1Size)
{
    return STUB_NO_XCORE_KEY;
}

EXPORT int32_t XCORE_SendD2_ReceiveS2(const uint8_t *bufD2, int32_t bufD2Size, const char *prtName,
                                      uint8_t *bufS2, int32_t *bufS2Size)
{
    return STUB_NO_XCORE_KEY;
}

EXPORT int32_t XCORE_UpdateABL(const uint8_t *ABL, int32_t size) { return STUB_NO_XCORE_KEY; }
EXPORT int32_t XCORE_GetSign(uint8_t *sign, uint32_t timeStamp) { return STUB_NO_XCORE_KEY; }
EXPORT int32_t XCORE_ExportReport(uint8_t *report, int32_t *size) { return STUB_NO_XCORE_KEY; }

EXPORT int32_t XCORE_ImportFile(const uint8_t *buffer, const char *dirName, const char *fileName, uint16_t size)
{
    return STUB_NO_XCORE_KEY;
}

EXPORT int32_t XCORE_UpdateFirmwareBootKey(void) { return STUB_NO_XCORE_KEY; }
EXPORT int32_t XCORE_UpdateFirmware(const char *label, const uint8_t *buffer, uint32_t size) { return STUB_NO_XCORE_KEY; }

/* ================================================================ KessV2FamTable.dll */
/* The family tables load and are empty: lists have no entries, nothing is enabled. */

EXPORT void KessSetDLLPath_DS(const char *Path) {}
EXPORT void KessSetDBDataPath(const char *Path) {}
EXPORT int32_t KessGetCount(int32_t ModeID) { return 0; }
EXPORT int32_t KessGetPlugInList(int32_t TableID, int32_t BootID, int32_t *PlugInID) { return 0; }
EXPORT int32_t KessGetUtilityList(int32_t TableID, int32_t *BootID) { return 0; }
EXPORT int32_t KessGetPlugInDesc(int32_t TableID, int32_t BootID, int32_t PlugInID, const char *Desc) { return 0; }
EXPORT void KessGetData(int32_t ModeID, int32_t Index, kess_table_data KTD) {}
EXPORT void KessGetDataByID(int32_t ModeID, int32_t ID, kess_table_data KTD) {}
EXPORT int32_t KessLoadHelpList(int32_t KessFam, const char *LNG, const char *FileList) { return STUB_SUCCESS; }

EXPORT int32_t KessLoadHelpDesc(int32_t KessFam, const char *LNG, const char *FileName, const char *FileDesc)
{
    return STUB_SUCCESS;
}

EXPORT int32_t KessIsProtocolEnabled(int32_t ModeID, int32_t Protocol) { return 0; }
EXPORT int32_t KessIsHelpEnabled(int32_t ModeID, int32_t Protocol) { return 0; }
EXPORT int32_t KessGeniusFamFromKessFam(int32_t ModeID, int32_t KessFam) { return 0; }

EXPORT int32_t KessSearchFamTable(int32_t GeniusFam, void **pFamTable)
{
    *pFamTable = kess_fam_table;
    return STUB_SUCCESS;
}

EXPORT int32_t KessSearchBlockTable(int32_t GeniusFam, void **pBlockTable)
{
    *pBlockTable = kess_block_table;
    return STUB_SUCCESS;
}

EXPORT int32_t KessLoadTable(int32_t ModeID, int32_t SortColumn, int32_t isSlave, const char *Release) { return STUB_SUCCESS; }
EXPORT int32_t KessLoadTables(int32_t isSlave, const char *Release) { return STUB_SUCCESS; }
/* The abilitations read here are the ones the tool answered; nothing is enabled from them. */
EXPORT int32_t KessSetFamABL(const uint8_t *Abilitations) { return STUB_SUCCESS; }
EXPORT int32_t KessExtrasPresent(void) { return 0; }
EXPORT int32_t KessToolsPresent(void) { return 0; }
EXPORT int32_t KessModeOfKessFam(int32_t KessFam) { return 0; }
EXPORT int32_t KessCheckNeedOri(int32_t KessFam, const uint8_t *FileData, int32_t FileSize) { return 0; }

/* Import and export give a copy of the file data (there is no file format here). */
EXPORT int32_t KessImport(void *pKF, void *pKB, int32_t PlugIn, const uint8_t *FileData, int32_t FileSize,
                          const uint8_t *OriData, int32_t OriSize, void **DestBuffer, int32_t *DestSize)
{
    keep(&kess_converted, FileData, FileSize > 0 ? FileSize : 0);
    *DestBuffer = kess_converted.data;
    *DestSize = kess_converted.size;
    return STUB_SUCCESS;
}

EXPORT int32_t KessExport(void *pKF, void *pBT, int32_t PlugIn, const uint8_t *FileData, int32_t FileSize,
                          void **DestBuffer, int32_t *DestSize)
{
    return KessImport(pKF, NULL, PlugIn, FileData, FileSize, NULL, 0, DestBuffer, DestSize);
}

/* ================================================================ KTagFamTable.dll */

EXPORT void LoaderSetDLLPath_DS(const char *Path) {}
EXPORT void LoaderSetDBDataPath(const char *Path) {}
EXPORT int32_t LoaderGetCount(int32_t ModeID) { return 0; }
EXPORT void LoaderGetData(int32_t ModeID, int32_t Index, void *pLTD) {}
EXPORT void LoaderGetDataByPlugIn(int32_t ModeID, int32_t ID, void *pLTD) {}
EXPORT void LoaderEnableProtocols(void) {}
EXPORT int32_t LoaderIsProtocolEnabled(int32_t ModeID, int32_t Protocol) { return 0; }
EXPORT int32_t LoaderLoadTables(const char *Release) { return STUB_SUCCESS; }
EXPORT int32_t LoaderLoadTable(int32_t ModeID, int32_t ColumnIndex, const char *Release) { return STUB_SUCCESS; }
EXPORT int32_t LoaderToolsPresent(void) { return 0; }
/* The abilitations read here are the ones the tool answered; nothing is enabled from them. */
EXPORT int32_t LoaderAddPlugIn(const uint8_t *pInfo, const uint8_t *Abilitations) { return 1; }

EXPORT int32_t LoaderSearchFamTable(int32_t ModeID, int32_t PlugIn, void **pFamTable)
{
    *pFamTable = loader_fam_table;
    return STUB_SUCCESS;
}

EXPORT void LoaderDescOfProtocol(int32_t ModeID, int32_t PlugIn, uint8_t *Desc) {}
EXPORT int32_t LoaderGetPlugInList(int32_t TableID, int32_t *PlugInID) { return 0; }
EXPORT int32_t LoaderGetPlugInByMicro(int32_t ModeID, int32_t MicroID, int32_t *PlugInID) { return 0; }
EXPORT int32_t LoaderGetPlugInByHW(int32_t ModeID, int32_t MicroID, int32_t ExtFlashID, int32_t *PlugInID) { return 0; }
EXPORT void LoaderDescOfChips(void *pLF, uint8_t *MicroDesc, uint8_t *FlashDesc, uint8_t *EEPROMDesc) {}
EXPORT void LoaderSizeOfChips(void *pLF, int32_t *MicroSize, int32_t *FlashSize, int32_t *EEPROMSize) {}

/* Returns the 16-bit sum of the data, never negative (the code takes a negative result for a
   wrong checksum); the data is left as it is. */
EXPORT int32_t LoaderCalcolaChecksum(uint8_t *Mod, const uint8_t *Ori, int32_t ModLength, int32_t RequestModfiy,
                                     void *pLF, int32_t Patch)
{
    uint32_t sum = 0;
    int32_t i;
    for (i = 0; Mod != NULL && i < ModLength; i++)
        sum += Mod[i];
    return (int32_t)(sum & 0xFFFF);
}

EXPORT int32_t LoaderCalcolaRSA(uint8_t *Mod, int32_t ModLength, int32_t RequestModfiy, void *pLF) { return STUB_SUCCESS; }
EXPORT int32_t LoaderCheckNeedOri(int32_t Formula, const uint8_t *Mod, int32_t ModLength) { return 0; }
EXPORT int32_t LoaderPatchEDC17VOLVO(uint8_t *Mod, int32_t ModLength) { return STUB_SUCCESS; }

/* ================================================================ user32.dll, uxtheme.dll */

EXPORT int32_t ReleaseCapture(void) { return 1; }
EXPORT intptr_t SendMessage(void *hWnd, unsigned Msg, intptr_t wParam, intptr_t lParam) { return 0; }
EXPORT int32_t PostMessage(void *hWnd, unsigned Msg, int32_t wParam, int32_t lParam) { return 1; }

/* Returns a registration handle; no device-change message is ever sent. */
EXPORT void *RegisterDeviceNotification(void *hRecipient, void *NotificationFilter, int32_t Flags)
{
    return &device_notification;
}

/* S_OK: the parent background is left as it is. */
EXPORT int32_t DrawThemeParentBackground(void *hWnd, void *hdc, rectangle *pRect) { return 0; }

/* ================================================================ test hook */

/* Never imported by the code: a test calls it to set a paid licence for its own process, cars
   with uses_left uses left of COUNTER_LIMIT on either tool; 0 puts back the unpaid state. */
EXPORT void ksuite_stub_set_paid(uint8_t uses_left) { paid_uses = uses_left; }
