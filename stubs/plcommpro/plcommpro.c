/*
 * Stand-in for plcommpro.dll, the door controllers' communication library, together with the
 * controller it talks to. It holds a plain in-memory controller per connection address (ipaddress
 * and port of a TCP connection string, port and deviceid of an RS485 one) and sends nothing to
 * the network. Built by OBMEVAN.csproj into libplcommpro.so; Mono finds it for the DllImport
 * name "plcommpro.dll" by itself (it drops ".dll" and probes lib<name>.so beside the assembly).
 *
 * Only the functions that DevComm and RemovableDiskDataManager call:
 * - tables: rows of key=value fields, written as the data services send them (fields separated
 *   by tabs, rows by CR LF); a row whose key fields (KEYS below) match an existing row replaces
 *   it. GetDeviceData answers a header line of field names, then one comma-separated line a row.
 *   Filters and delete conditions are key=value pairs (tab- or comma-separated), all must match.
 * - parameters: name=value, names compared without case and without their '~' mark.
 * - ControlDevice: operation 1 drives door output param1 for param3 seconds (0 closes it),
 *   4 switches door param1's normal-open state to param2; each door action queues a real-time
 *   event (the door opened or closed) that GetRTLog hands out once:
 *   "yyyy-mm-dd hh:mm:ss,pin,cardno,door,event,inout,verify" (events as EventType numbers).
 * - the U-disk converters: ProtocolDataToBuffer lays text rows out in this stand-in's own byte
 *   layout (a record of the column names, then one record a row; each field ends with a zero
 *   byte, in the order of the table description), BufferToProtocolData turns it back into a
 *   header line and comma-separated rows.
 * Return values: >= 0 success (row counts where the call reports them), negative: an error.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <pthread.h>

#define ERR_PARAM    -1   /* missing or malformed argument */
#define ERR_CONNECT  -2   /* no such controller or wrong password */
#define ERR_BUFFER   -3   /* the caller's buffer is too small */
#define ERR_NODEVICE -4   /* no controller answered a broadcast */
#define ERR_LAYOUT   -5   /* U-disk data does not fit the table description */

#define EV_REMOTE_OPEN  8   /* EventType.RemoteOpen */
#define EV_CLOSE_DOOR   9   /* EventType.CloseDoor */

typedef struct { char *k, *v; } field;
typedef struct { field *f; int n, cap; } row;
typedef struct { char name[64]; row *r; int n, cap; } table;
typedef struct ctl {
    char addr[128];
    table *t; int nt, capt;
    row params;
    char **ev; int nev, capev;
    struct ctl *next;
} ctl;

static ctl *controllers;
static int ncontrollers;
static int last_error;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static const char *KEYS[][2] = {
    { "user", "Pin" }, { "userauthorize", "Pin\tAuthorizeDoorId" }, { "timezone", "TimezoneId" },
    { "holiday", "Holiday" }, { "firstcard", "Pin\tDoorID" }, { "multimcard", "Index" },
    { "inoutfun", "Index" }, { "templatev10", "Pin\tFingerID" }, { "ssrface7", "Pin\tFaceID" },
    { "fvtemplate", "PIN2\tFingerID\tFv_ID_Index" }, { "doorparameters", "ID\tName" },
};

static char *dup_n(const char *s, size_t n) { char *d = malloc(n + 1); memcpy(d, s, n); d[n] = 0; return d; }
static const char *bare(const char *k) { while (*k == '~') k++; return k; }

static void grow(void **p, int *cap, int need, size_t size)
{
    if (need <= *cap) return;
    *cap = need * 2 + 4;
    *p = realloc(*p, *cap * size);
}

static field *row_find(row *r, const char *k)
{
    for (int i = 0; i < r->n; i++)
        if (strcasecmp(bare(r->f[i].k), bare(k)) == 0) return &r->f[i];
    return NULL;
}

static const char *row_get(row *r, const char *k) { field *f = row_find(r, k); return f ? f->v : ""; }

static void row_set(row *r, const char *k, size_t kn, const char *v, size_t vn)
{
    char *key = dup_n(k, kn);
    field *f = row_find(r, key);
    if (f) { free(key); free(f->v); f->v = dup_n(v, vn); return; }
    grow((void **)&r->f, &r->cap, r->n + 1, sizeof(field));
    r->f[r->n].k = key; r->f[r->n].v = dup_n(v, vn); r->n++;
}

static void row_free(row *r)
{
    for (int i = 0; i < r->n; i++) { free(r->f[i].k); free(r->f[i].v); }
    free(r->f); r->f = NULL; r->n = r->cap = 0;
}

/* Parses "k=v<sep>k=v" (sep: any of seps) into r; pieces without '=' are skipped. */
static void parse_fields(row *r, const char *s, size_t len, const char *seps)
{
    const char *end = s + len;
    while (s < end) {
        const char *e = s;
        while (e < end && !strchr(seps, *e)) e++;
        const char *eq = memchr(s, '=', e - s);
        if (eq && eq > s) row_set(r, s, eq - s, eq + 1, e - eq - 1);
        s = e + 1;
    }
}

static ctl *find_ctl(const char *addr)
{
    for (ctl *c = controllers; c; c = c->next)
        if (strcasecmp(c->addr, addr) == 0) return c;
    return NULL;
}

static void set_param(ctl *c, const char *k, const char *v) { row_set(&c->params, k, strlen(k), v, strlen(v)); }

/* A new controller: four doors, readers and auxiliary points, no password, its own MAC. */
static ctl *new_ctl(const char *addr, const char *ip)
{
    char buf[160];
    ctl *c = calloc(1, sizeof(ctl));
    snprintf(c->addr, sizeof c->addr, "%s", addr);
    ncontrollers++;
    snprintf(buf, sizeof buf, "SC%08d", ncontrollers);
    set_param(c, "SerialNumber", buf);
    snprintf(buf, sizeof buf, "02:00:00:00:%02X:%02X", (ncontrollers >> 8) & 0xff, ncontrollers & 0xff);
    set_param(c, "MAC", buf);
    set_param(c, "DeviceName", "controller stand-in");
    set_param(c, "FirmVer", "stand-in 1.0");
    set_param(c, "LockCount", "4");
    set_param(c, "ReaderCount", "4");
    set_param(c, "AuxInCount", "4");
    set_param(c, "AuxOutCount", "4");
    set_param(c, "ZKFPVersion", "10");
    set_param(c, "IPAddress", ip);
    set_param(c, "NetMask", "255.255.255.0");
    set_param(c, "DeviceID", "1");
    set_param(c, "ComPwd", "");
    c->next = controllers; controllers = c;
    return c;
}

static table *find_table(ctl *c, const char *name, int create)
{
    for (int i = 0; i < c->nt; i++)
        if (strcasecmp(c->t[i].name, name) == 0) return &c->t[i];
    if (!create) return NULL;
    grow((void **)&c->t, &c->capt, c->nt + 1, sizeof(table));
    table *t = &c->t[c->nt++];
    memset(t, 0, sizeof *t);
    snprintf(t->name, sizeof t->name, "%s", name);
    return t;
}

/* All fields of cond match r (a field missing from r counts as empty). */
static int row_matches(row *r, row *cond)
{
    for (int i = 0; i < cond->n; i++)
        if (strcmp(row_get(r, cond->f[i].k), cond->f[i].v) != 0) return 0;
    return 1;
}

static int same_key(const char *tname, row *a, row *b)
{
    for (size_t i = 0; i < sizeof KEYS / sizeof KEYS[0]; i++) {
        if (strcasecmp(KEYS[i][0], tname) != 0) continue;
        char buf[128];
        const char *s = KEYS[i][1];
        while (*s) {
            size_t n = strcspn(s, "\t");
            snprintf(buf, sizeof buf, "%.*s", (int)n, s);
            if (strcmp(row_get(a, buf), row_get(b, buf)) != 0) return 0;
            s += n; if (*s) s++;
        }
        return 1;
    }
    return 0;
}

static void add_event(ctl *c, int door, int event)
{
    char line[128], when[32];
    time_t now = time(NULL);
    strftime(when, sizeof when, "%Y-%m-%d %H:%M:%S", localtime(&now));
    snprintf(line, sizeof line, "%s,0,0,%d,%d,2,0", when, door, event);
    grow((void **)&c->ev, &c->capev, c->nev + 1, sizeof(char *));
    c->ev[c->nev++] = strdup(line);
}

/* Appends to a bounded output; returns 0 when it no longer fits. */
typedef struct { char *p; int len, size; } out;
static int put(out *o, const char *s, size_t n)
{
    if (o->len + (int)n + 1 > o->size) return 0;
    memcpy(o->p + o->len, s, n); o->len += n; o->p[o->len] = 0;
    return 1;
}
static int puts_(out *o, const char *s) { return put(o, s, strlen(s)); }

void *Connect(const char *parameters)
{
    row p = { 0 };
    char addr[128];
    if (!parameters) { last_error = ERR_PARAM; return NULL; }
    parse_fields(&p, parameters, strlen(parameters), ",");
    const char *ip = row_get(&p, "ipaddress");
    snprintf(addr, sizeof addr, "%s:%s", *ip ? ip : row_get(&p, "port"), *ip ? row_get(&p, "port") : row_get(&p, "deviceid"));
    ctl *c = NULL;
    pthread_mutex_lock(&lock);
    if (addr[0] != ':') {
        c = find_ctl(addr);
        if (!c) c = new_ctl(addr, ip);
        if (strcmp(row_get(&c->params, "ComPwd"), row_get(&p, "passwd")) != 0) c = NULL;
    }
    last_error = c ? 0 : ERR_CONNECT;
    pthread_mutex_unlock(&lock);
    row_free(&p);
    return c;
}

void Disconnect(void *h) { (void)h; }

int PullLastError(void) { return last_error; }

int SetDeviceParam(void *h, const char *itemValues)
{
    ctl *c = h;
    if (!c || !itemValues) return ERR_PARAM;
    pthread_mutex_lock(&lock);
    parse_fields(&c->params, itemValues, strlen(itemValues), ",");
    pthread_mutex_unlock(&lock);
    return 0;
}

int GetDeviceParam(void *h, char *buffer, int bufferSize, const char *items)
{
    ctl *c = h;
    if (!c || !buffer || !items) return ERR_PARAM;
    out o = { buffer, 0, bufferSize };
    int ok = 1;
    buffer[0] = 0;
    pthread_mutex_lock(&lock);
    for (const char *s = items; *s && ok;) {
        size_t n = strcspn(s, ",");
        char *name = dup_n(s, n);
        if (n) ok = (o.len == 0 || put(&o, ",", 1)) && puts_(&o, name) && put(&o, "=", 1)
                    && puts_(&o, row_get(&c->params, name));
        free(name);
        s += n; if (*s) s++;
    }
    pthread_mutex_unlock(&lock);
    return ok ? 0 : ERR_BUFFER;
}

int ControlDevice(void *h, int operationID, int param1, int param2, int param3, int param4, const char *options)
{
    ctl *c = h;
    (void)param4; (void)options;
    if (!c) return ERR_PARAM;
    pthread_mutex_lock(&lock);
    if (operationID == 1)
        add_event(c, param1, param3 > 0 ? EV_REMOTE_OPEN : EV_CLOSE_DOOR);
    else if (operationID == 4)
        add_event(c, param1, param2 ? EV_REMOTE_OPEN : EV_CLOSE_DOOR);
    pthread_mutex_unlock(&lock);
    return operationID == 1 || operationID == 4 ? 0 : ERR_PARAM;
}

int SetDeviceData(void *h, const char *tableName, const char *data, const char *options)
{
    ctl *c = h;
    (void)options;
    if (!c || !tableName || !data) return ERR_PARAM;
    pthread_mutex_lock(&lock);
    table *t = find_table(c, tableName, 1);
    for (const char *s = data; *s;) {
        size_t n = strcspn(s, "\r\n");
        row r = { 0 };
        parse_fields(&r, s, n, "\t");
        if (r.n) {
            int i = 0;
            while (i < t->n && !same_key(t->name, &t->r[i], &r)) i++;
            if (i < t->n) row_free(&t->r[i]);
            else { grow((void **)&t->r, &t->cap, t->n + 1, sizeof(row)); t->n++; }
            t->r[i] = r;
        }
        s += n; while (*s == '\r' || *s == '\n') s++;
    }
    pthread_mutex_unlock(&lock);
    return 0;
}

static void parse_cond(row *cond, const char *filter)
{
    if (filter) parse_fields(cond, filter, strlen(filter), "\t,");
}

int GetDeviceData(void *h, char *buffer, int bufferSize, const char *tableName, const char *fieldNames,
                  const char *filter, const char *options)
{
    ctl *c = h;
    (void)options;
    if (!c || !buffer || !tableName) return ERR_PARAM;
    out o = { buffer, 0, bufferSize };
    row cond = { 0 }, cols = { 0 };
    int count = 0, ok = 1;
    buffer[0] = 0;
    parse_cond(&cond, filter);
    pthread_mutex_lock(&lock);
    table *t = find_table(c, tableName, 0);
    if (fieldNames && *fieldNames && strcmp(fieldNames, "*") != 0) {
        for (const char *s = fieldNames; *s;) {
            size_t n = strcspn(s, "\t,");
            if (n) row_set(&cols, s, n, "", 0);
            s += n; if (*s) s++;
        }
    } else if (t) {
        for (int i = 0; i < t->n; i++)
            for (int j = 0; j < t->r[i].n; j++) row_set(&cols, t->r[i].f[j].k, strlen(t->r[i].f[j].k), "", 0);
    }
    if (t && t->n) {
        for (int j = 0; j < cols.n && ok; j++) ok = (j == 0 || put(&o, ",", 1)) && puts_(&o, cols.f[j].k);
        ok = ok && put(&o, "\r\n", 2);
        for (int i = 0; i < t->n && ok; i++) {
            if (!row_matches(&t->r[i], &cond)) continue;
            for (int j = 0; j < cols.n && ok; j++)
                ok = (j == 0 || put(&o, ",", 1)) && puts_(&o, row_get(&t->r[i], cols.f[j].k));
            ok = ok && put(&o, "\r\n", 2);
            count++;
        }
    }
    pthread_mutex_unlock(&lock);
    row_free(&cond); row_free(&cols);
    return ok ? count : ERR_BUFFER;
}

int GetDeviceDataCount(void *h, const char *tableName, const char *filter, const char *options)
{
    ctl *c = h;
    (void)options;
    if (!c || !tableName) return ERR_PARAM;
    row cond = { 0 };
    int count = 0;
    parse_cond(&cond, filter);
    pthread_mutex_lock(&lock);
    table *t = find_table(c, tableName, 0);
    for (int i = 0; t && i < t->n; i++) count += row_matches(&t->r[i], &cond);
    pthread_mutex_unlock(&lock);
    row_free(&cond);
    return count;
}

/* Each line of data is one condition; empty data deletes every row. */
int DeleteDeviceData(void *h, const char *tableName, const char *data, const char *options)
{
    ctl *c = h;
    (void)options;
    if (!c || !tableName) return ERR_PARAM;
    pthread_mutex_lock(&lock);
    table *t = find_table(c, tableName, 0);
    if (!data) data = "";
    const char *s = data;
    do {
        size_t n = strcspn(s, "\r\n");
        row cond = { 0 };
        parse_fields(&cond, s, n, "\t");
        if (cond.n || !*data)
            for (int i = 0; t && i < t->n;) {
                if (!row_matches(&t->r[i], &cond)) { i++; continue; }
                row_free(&t->r[i]);
                memmove(&t->r[i], &t->r[i + 1], (t->n - i - 1) * sizeof(row));
                t->n--;
            }
        row_free(&cond);
        s += n; while (*s == '\r' || *s == '\n') s++;
    } while (*s);
    pthread_mutex_unlock(&lock);
    return 0;
}

int GetRTLog(void *h, char *buffer, int bufferSize)
{
    ctl *c = h;
    if (!c || !buffer) return ERR_PARAM;
    out o = { buffer, 0, bufferSize };
    int i = 0;
    buffer[0] = 0;
    pthread_mutex_lock(&lock);
    while (i < c->nev && put(&o, c->ev[i], strlen(c->ev[i])) && put(&o, "\r\n", 2)) free(c->ev[i++]);
    memmove(c->ev, c->ev + i, (c->nev - i) * sizeof(char *));
    c->nev -= i;
    pthread_mutex_unlock(&lock);
    return i;
}

/* The broadcast reaches the controllers whose MAC is in buffer; the other fields of buffer become
   their parameters. */
int ModifyIPAddress(const char *commType, const char *address, const char *buffer)
{
    (void)commType; (void)address;
    if (!buffer) return ERR_PARAM;
    row p = { 0 };
    int found = 0;
    parse_fields(&p, buffer, strlen(buffer), ",");
    pthread_mutex_lock(&lock);
    for (ctl *c = controllers; c; c = c->next) {
        if (strcasecmp(row_get(&c->params, "MAC"), row_get(&p, "MAC")) != 0) continue;
        for (int i = 0; i < p.n; i++)
            if (strcasecmp(p.f[i].k, "MAC") != 0) set_param(c, p.f[i].k, p.f[i].v);
        found++;
    }
    pthread_mutex_unlock(&lock);
    row_free(&p);
    return found ? 0 : ERR_NODEVICE;
}

/* The column names of a description "table=...,Col1=...,Col2=..." (the first piece names the
   table); returns how many. */
static int desc_columns(const char *desc, row *cols, char *tname, size_t tsize)
{
    size_t n = strcspn(desc, ",");
    snprintf(tname, tsize, "%.*s", (int)strcspn(desc, "=,"), desc);
    for (const char *s = desc + n; *s;) {
        if (*s == ',') s++;
        size_t m = strcspn(s, ",");
        size_t k = strcspn(s, "=,");
        if (k) row_set(cols, s, k, "", 0);
        s += m;
    }
    return cols->n;
}

int ProtocolDataToBuffer(char *buffer, const char *datas, const char *proStruct, const char *tableName)
{
    if (!buffer || !datas || !proStruct) return ERR_PARAM;
    row cols = { 0 };
    char tname[64];
    if (!desc_columns(proStruct, &cols, tname, sizeof tname)
            || (tableName && *tableName && strcasecmp(tname, tableName) != 0)) {
        row_free(&cols);
        return ERR_LAYOUT;
    }
    /* The caller's buffer holds one byte per character of datas. */
    int size = 0;
    for (const unsigned char *s = (const unsigned char *)datas; *s; s++) size += (*s & 0xC0) != 0x80;
    out o = { buffer, 0, size + 1 };
    int ok = 1;
    for (int j = 0; j < cols.n && ok; j++) ok = put(&o, cols.f[j].k, strlen(cols.f[j].k) + 1);
    for (const char *s = datas; *s && ok;) {
        size_t n = strcspn(s, "\r\n");
        row r = { 0 };
        parse_fields(&r, s, n, "\t");
        for (int j = 0; j < cols.n && ok && r.n; j++) {
            const char *v = row_get(&r, cols.f[j].k);
            ok = put(&o, v, strlen(v) + 1);
        }
        row_free(&r);
        s += n; while (*s == '\r' || *s == '\n') s++;
    }
    row_free(&cols);
    return ok && o.len <= size ? o.len : ERR_BUFFER;
}

/* Rewrites Buffer in place; the caller's buffer is three times datalen. */
int BufferToProtocolData(const char *proStruct, char *buffer, int datalen)
{
    if (!buffer || !proStruct || datalen < 0) return ERR_PARAM;
    row cols = { 0 };
    char tname[64];
    int ncols = desc_columns(proStruct, &cols, tname, sizeof tname);
    char *in = dup_n(buffer, datalen);
    out o = { buffer, 0, datalen * 3 };
    int field = 0, ok = ncols > 0;
    for (int i = 0; i < datalen && ok; i += strlen(in + i) + 1, field++) {
        const char *v = in + i;
        if (field < ncols && strcasecmp(v, cols.f[field].k) != 0) ok = 0;
        else if (field % ncols) ok = put(&o, ",", 1) && puts_(&o, v);
        else ok = (field == 0 || put(&o, "\r\n", 2)) && puts_(&o, v);
    }
    ok = ok && field % ncols == 0 && (field == 0 || put(&o, "\r\n", 2));
    if (ok && o.len < datalen) memset(buffer + o.len, 0, datalen - o.len);
    free(in);
    row_free(&cols);
    return ok ? o.len : ERR_LAYOUT;
}
