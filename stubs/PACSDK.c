/*
 * Stand-in for the PAC SDK (PACSDK.dll) and the I/O modules in the PAC's
 * eight slots: the calls that Platform, PACNET and frm9KDO make, each on the
 * module state kept here. Built into libPACSDK.so beside I8KDIO.exe.
 *
 * A slot's DI inputs stand for its field wiring: each read takes them from
 * the text file slot<N>.di in the working directory, a hex number (no file:
 * all off).
 */
#include <stdint.h>
#include <stdio.h>
#include <time.h>

struct module {
    uint32_t do_value;
    uint32_t power_on_value;
    uint32_t safe_value;
    uint16_t lpf;
    short power_on_en;
    int wdt_enabled;
    int wdt_timeout;        /* tenths of a second */
    int wdt_overwrite;
    int wdt_timed_out;
    double wdt_refreshed;   /* seconds */
    short last_source;      /* 0 power on disabled, 1 power-on value, 2 safe value, 3 normal DO */
};

static struct module slots[8];
static int backplane_opens;

static double now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec / 1e9;
}

/* The module in a slot, its watchdog brought up to date. */
static struct module *module_at(int slot)
{
    struct module *m = &slots[slot & 7];
    if (m->wdt_enabled && !m->wdt_timed_out && now() - m->wdt_refreshed > m->wdt_timeout / 10.0) {
        m->wdt_timed_out = 1;
        m->do_value = m->safe_value;
        m->last_source = 2;
    }
    return m;
}

static uint32_t channels(int total)
{
    return total <= 0 || total >= 32 ? 0xFFFFFFFFu : (1u << total) - 1;
}

static int write_do(int slot, int total, uint32_t value)
{
    struct module *m = module_at(slot);
    if (m->wdt_timed_out && !m->wdt_overwrite)
        return 0;
    m->do_value = value & channels(total);
    m->last_source = 3;
    return 1;
}

static uint32_t read_di(int slot, int total)
{
    char name[32];
    unsigned int value = 0;
    FILE *f;
    snprintf(name, sizeof name, "slot%d.di", slot);
    f = fopen(name, "r");
    if (f) {
        if (fscanf(f, "%x", &value) != 1)
            value = 0;
        fclose(f);
    }
    return value & channels(total);
}

/* The local backplane: the slot, not the handle, says which module answers. */
void *uart_Open(const char *connection)
{
    (void)connection;
    backplane_opens++;
    return &backplane_opens;
}

int uart_Close(void *port)
{
    if (port != &backplane_opens || backplane_opens == 0)
        return 0;
    backplane_opens--;
    return 1;
}

/* I-8K calls (Platform) */
int Has_DI_LPF(short slot) { (void)slot; return 1; }
int Read_DI_LPF_Switch(short slot, short *lpfSwitch) { (void)slot; *lpfSwitch = 0; return 1; }
int Read_DI_LPF(short slot, short *value) { *value = (short)module_at(slot)->lpf; return 1; }
int Set_DI_LPF(short slot, unsigned short value) { module_at(slot)->lpf = value; return 1; }
void i8KWriteDO(short slot, int total, uint32_t value) { write_do(slot, total, value); }
uint32_t i8KReadDO(short slot) { return module_at(slot)->do_value; }
uint32_t i8KDI(short slot, int total) { return read_di(slot, total); }
int Clear_DI_Cnt(short slot, short channel) { (void)slot; (void)channel; return 1; }

/* PAC_IO calls (PACNET) */
int pac_WriteDO(void *port, int slot, int total, uint32_t value) { (void)port; return write_do(slot, total, value); }

int pac_ReadDO(void *port, int slot, int total, uint32_t *value)
{
    (void)port;
    *value = module_at(slot)->do_value & channels(total);
    return 1;
}

int pac_ReadDI(void *port, int slot, int total, uint32_t *value) { (void)port; *value = read_di(slot, total); return 1; }

int pac_WriteModuleSafeValueDO(void *port, int slot, int total, uint32_t value)
{
    (void)port;
    module_at(slot)->safe_value = value & channels(total);
    return 1;
}

int pac_ReadModuleSafeValueDO(void *port, int slot, int total, uint32_t *value)
{
    (void)port; (void)total;
    *value = module_at(slot)->safe_value;
    return 1;
}

int pac_WriteModulePowerOnValueDO(void *port, int slot, int total, uint32_t value)
{
    (void)port;
    module_at(slot)->power_on_value = value & channels(total);
    return 1;
}

int pac_ReadModulePowerOnValueDO(void *port, int slot, int total, uint32_t *value)
{
    (void)port; (void)total;
    *value = module_at(slot)->power_on_value;
    return 1;
}

int pac_SetModulePowerOnEnStatus(int slot, short enStatus) { module_at(slot)->power_on_en = enStatus; return 1; }
int pac_GetModulePowerOnEnStatus(int slot, short *enStatus) { *enStatus = module_at(slot)->power_on_en; return 1; }

short pac_GetModuleLastOutputSource(void *port, int slot) { (void)port; return module_at(slot)->last_source; }

/* Watchdog: times out once enabled and not refreshed for longer than its timeout. */
int pac_SetModuleWDTConfig(void *port, int slot, short enStatus, int timeout, int overwrite)
{
    struct module *m = module_at(slot);
    (void)port;
    m->wdt_enabled = enStatus != 0;
    m->wdt_timeout = timeout;
    m->wdt_overwrite = overwrite != 0;
    m->wdt_refreshed = now();
    return 1;
}

int pac_RefreshModuleWDT(void *port, int slot) { (void)port; module_at(slot)->wdt_refreshed = now(); return 1; }
int pac_GetModuleWDTStatus(void *port, int slot) { (void)port; return module_at(slot)->wdt_timed_out; }

int pac_ResetModuleWDT(void *port, int slot)
{
    struct module *m = module_at(slot);
    (void)port;
    m->wdt_timed_out = 0;
    m->wdt_refreshed = now();
    return 1;
}
