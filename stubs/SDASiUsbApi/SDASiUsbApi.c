/*
 * 替代程式 (stand-in): libSDASiUsbApi.so 代替 USB 驅動程式 SDASiUsbApi.dll 及其後的伺服驅動器 (SDA)。
 * 匯出 SI_USB.cs 匯入的 7 個函式, 並以 SI_USB.Transaction 的封包格式收發:
 *   主機寫 [01, 長度低, 長度高] + 請求 (分段), 再寫 [00, FF, FF];
 *   裝置排入 [狀態, 長度低, 長度高] + 回應; 狀態 0 = 正常, 3 = 不回應 (LRC 錯、站號不符、不認得的封包).
 * 請求為 Modbus-ASCII: 讀 ":SS03GGCCNNNN" LRC CR LF (回 ":SS03" 2N + N 個字 + LRC),
 *   寫 ":SS06GGCC" + 4 個十六進位字元/字 + LRC CR LF (原封回送). GG = 群組, CC = 命令.
 * 一台裝置, 序號 9 bytes "SDA000001"; 站號 = 環境變數 SDA_STATION (預設 1), 站號 00 的封包也回應.
 * 故障開關 (環境變數, 每次呼叫時讀取, 供測試): SDA_UNPLUGGED 有設定時裝置如同已拔除 (列舉 0 台,
 *   寫入仍成功但不排入回應); SDA_BAD_LRC 有設定時每個回應的 LRC 最後一個字元被改變 (長度不變).
 * 暫存器記憶體: 每個 (群組, 命令) 一個字, 寫入的值可讀回, 讀 N 個字回傳連續的命令.
 *   2/0x31 站號 (SI_USB.Open 以 ":000302310001C9" 詢問); 2/0x51 驅動器型號 0001 (SDA), 只讀 1 個字
 *   時 4/0x51 也是 (MotorResponseSingleForm 由 TmpDSPtoPC2 = 4 讀型號; 讀 28 個字則是 FFT 電流第 16 塊);
 *   2/0x00 伺服狀態 (寫 7/0x33: 0000 = 0000 關, 其他 = 0001 開);
 *   4/0x11 參數防寫保護 = PA42 (3/41, 初始 0000);
 *   3/n (PA 0-44, PB 45-74, PC 75-119, PD 120-149) 與 19/n (PE 0-14, PF 15-49, PG 50-99, PH 100-149)
 *   的初始值 = ParameterListForm.ParameterTables.cs 的 InitialValues (SDA 值, 含建構子最後的 SDA 覆寫 PA03 PB06-PB09; 範圍以 h 結尾者為十六進位);
 *   寫 6/0x21 "1EA5" 回復 3/n 與 19/n 為初始值;
 *   自動偵測: 寫 7/0x31 "5757" 開始, 寫 7/0x36 "5757" 結束 (7/0x31 變 0000); 進行中 PB06 負載慣量比
 *   (3/0x32, 0.1 倍) 以時間常數 0.5 s 收斂到馬達的 40 (4.0 倍).
 *   JOG 與二點定位 (AutoGainTuningForm): 目前位置 7/0x49 圈數 (Int16), 7/0x48 脈波數 (0-9999, 10000 pulse/rev);
 *   7/0x33 = 0003 正轉 / 0005 反轉 以 JOG 速度 7/0x32 (rpm) 移動, 0007 / 0009 以同速度移到定位點 1 / 2
 *   (7/0x45 圈數, 7/0x44 脈波數 / 7/0x47, 7/0x46), 其他值停止.
 * 擷取 (資料在開始時由下列模擬馬達算出):
 *   FFT: 5/0x40 通道 (高位元組的十六進位數字含 1 = 電流, 2 = 速度) 與觸發類型 (第 3 個數字),
 *     5/0x41 觸發值, 5/0x42 "5757" 開始; 4/0x30 完成時 = 0001 (電流) | 0010 (速度), 之前 0000;
 *     4/0x41+k 電流 (0.1 ms), 4/0xA1+k 速度 (0.4 ms), 每塊 28 字, Int16, 1024 點.
 *   馬達響應: 5/0x09 項目 (高位元組通道 1, 低位元組通道 2, DSPDefine.ChannelRetrieveItems 的 index),
 *     5/0x10 觸發類型 (第 3 個數字), 5/0x11 取樣 (x0.1 ms), 5/0x12 觸發值, 5/0x13 "0001" 開始;
 *     4/0x30 完成時 = 0001; 5/0x14 "1111" 選通道 2, 其他值選通道 1; 4/0xA1+k 每塊 14 點,
 *     每點 2 字 (Int32, 低字在前), 512 點. 4/0xA1+k 供應最後開始的擷取.
 *   觸發: 0 立即, 1 上緣 (前一點 < 值 <= 此點), 2 下緣, 以觸發通道 (第一個選的通道) 的原始值比對;
 *     一直不觸發則擷取不會完成. 擷取在真實時間 (點數 x 取樣時間) 後完成.
 * 模擬馬達 (振鏡, 驅動器型號 1: 5000 rpm = 2^13, 300 % = 2^13; 編碼器 2^20 pulse/rev):
 *   以 F = 625 Hz 正弦掃描 (1024 點 0.1 ms 的第 64 格; 1024 點 0.4 ms 的第 256 格).
 *   速度命令 = 4000 cos(wt), 馬達速度 = 4000 cos(w(t - 0.1 ms)) (原始值, Q13);
 *   位置命令/回授 = 對速度積分 (振幅約 10865 pulse), 位置誤差 = 命令 - 回授;
 *   電流回授 = 2000 cos(w(t - 0.1 ms) + atan(w * 2 ms)) (原始值, Q13; 機械時間常數 2 ms 的一階系統
 *   J dv/dt + B v = Kt i 使速度成為電流的響應); 電流命令 = 電流回授提前 0.05 ms (電流迴路);
 *   轉矩命令 = 電流命令; 類比速度命令 (10 V = 2^13) = 速度命令.
 */
#include <math.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define SI_SUCCESS 0
#define SI_DEVICE_NOT_FOUND 0xFF
#define SI_INVALID_HANDLE 1
#define SI_READ_TIMED_OUT 13
#define SI_INVALID_PARAMETER 6

/* 模擬馬達 */
#define F_TONE 625.0          /* 掃描頻率 Hz */
#define A_SPD 4000.0          /* 速度振幅 (原始值) */
#define A_CUR 2000.0          /* 電流振幅 (原始值) */
#define T_DELAY 0.0001        /* 位置/速度迴路延遲 s */
#define T_CURRENT 0.00005     /* 電流迴路延遲 s */
#define TAU_M 0.002           /* 機械時間常數 s */
#define A_POS (A_SPD / 8192.0 * 5000.0 / 60.0 * 1048576.0 / (2.0 * M_PI * F_TONE))
#define INERTIA_RATIO 40      /* 馬達的負載慣量比 (0.1 倍) */

#define FFT_N 1024
#define MR_N 512
#define BLOCK_WORDS 28

enum { NONE, POS_CMD, POS, POS_ERR, SPD_CMD, SPD, SPD_ERR, ANALOG_SPD_CMD, TORQUE_CMD, CUR_CMD, CUR };

static const uint16_t initial_parameters[2][150] = {
    {   /* 群組 3: PA, PB, PC, PD */
        0x1000, 0x0002, 0x0006, 0x0000, 0x0064, 0x0001, 0x0001, 0x03E8, 0x0032, 0x0000,
        0x0000, 0x0064, 0x0000, 0x2710, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000,
        0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000,
        0x03E8, 0x03E8, 0x03E8, 0x03E8, 0x03E8, 0x03E8, 0x03E8, 0x03E8, 0x0000, 0x0000,
        0x0000, 0x0000, 0x0BB8, 0x0000, 0x0000, 0x03E8, 0x0000, 0x0000, 0x0003, 0x0000,
        0x0046, 0x0017, 0x0088, 0x002E, 0x0000, 0x0000, 0x000A, 0x0001, 0x0046, 0x0064,
        0x0064, 0x0064, 0x0000, 0x0000, 0x0000, 0x03E8, 0x0000, 0x0000, 0x03D4, 0x0000,
        0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x00C8, 0x00C8, 0x0000, 0x012C, 0x0064,
        0x01F4, 0x03E8, 0x00C8, 0x012C, 0x01F4, 0x0320, 0x0BB8, 0x0064, 0x0100, 0x000A,
        0x0064, 0x0032, 0x0010, 0x0000, 0x0001, 0x0010, 0x0010, 0x0000, 0x0000, 0x0064,
        0x0000, 0x0000, 0x0000, 0x0000, 0x0064, 0x0064, 0x0001, 0x0001, 0x0001, 0x0000,
        0x012C, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000,
        0x0000, 0x0001, 0x000D, 0x0003, 0x0004, 0x0002, 0x000F, 0x0012, 0x0011, 0x0003,
        0x0008, 0x0007, 0x0005, 0x0001, 0x0002, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000,
        0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000,
    },
    {   /* 群組 19: PE, PF, PG, PH (未列出者為 0) */
        0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x00C8, 0x001E, 0x00C8, 0x0078, 0x157C,
        0x00E1, 0x0000, 0x00DC, [49] = 0x03ED, [99] = 0x0005, [100] = 0x0001,
    },
};

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int ready;
static uint16_t mem[256][256];

/* 裝置: 收到的請求與待讀的回應 */
static struct
{
    uint8_t in[4096];
    int in_len, in_need;
    uint8_t out[8192];
    int out_len, out_pos;
} dev;

/* 擷取 */
static struct
{
    int kind;                 /* 0 無, 1 FFT, 2 馬達響應 */
    double t_done;            /* 完成時間, INFINITY = 未觸發 */
    uint16_t done_status;
    int16_t fft[2][FFT_N];    /* 電流, 速度 */
    int32_t mr[2][MR_N];      /* 通道 1, 2 */
} cap;

/* 自動偵測 */
static struct
{
    int on;
    double t0, r0;
} detect;

/* JOG 與二點定位的工作台 */
#define PULSE_PER_REV 10000
static struct
{
    double pos, t;            /* 位置 (pulse), 上次更新的時間 */
} table;

static double now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec * 1e-9;
}

/* 模擬馬達在時間 t 的原始值 */
static double motor(int q, double t)
{
    double w = 2.0 * M_PI * F_TONE, lead = atan(w * TAU_M);
    switch (q)
    {
        case POS_CMD: return A_POS * sin(w * t);
        case POS: return A_POS * sin(w * (t - T_DELAY));
        case POS_ERR: return motor(POS_CMD, t) - motor(POS, t);
        case SPD_CMD: case ANALOG_SPD_CMD: return A_SPD * cos(w * t);
        case SPD: return A_SPD * cos(w * (t - T_DELAY));
        case SPD_ERR: return motor(SPD_CMD, t) - motor(SPD, t);
        case CUR: return A_CUR * cos(w * (t - T_DELAY) + lead);
        case CUR_CMD: case TORQUE_CMD: return motor(CUR, t + T_CURRENT);
        default: return 0;
    }
}

/* 由 t0 起找觸發點 (取樣間隔 ts), 找不到傳回 INFINITY */
static double trigger_time(int q, double t0, double ts, int type, int value)
{
    if (type != 1 && type != 2)
    {
        return t0;
    }
    long prev = lround(motor(q, t0));
    for (long n = 1; n < 100000; n++)
    {
        long x = lround(motor(q, t0 + n * ts));
        if ((type == 1 && prev < value && x >= value) || (type == 2 && prev > value && x <= value))
        {
            return t0 + n * ts;
        }
        prev = x;
    }
    return INFINITY;
}

static void start_fft(void)
{
    int d0 = mem[5][0x40] >> 12 & 0xF, d1 = mem[5][0x40] >> 8 & 0xF;
    int has[2] = { d0 == 1 || d1 == 1, d0 == 2 || d1 == 2 };
    double ts[2] = { 0.0001, 0.0004 };
    int trig = (d0 == 2) ? 1 : 0;
    double t = trigger_time(trig ? SPD : CUR, now(), ts[trig], mem[5][0x40] >> 4 & 0xF, (int16_t)mem[5][0x41]);
    cap.kind = 1;
    cap.done_status = (has[0] ? 0x0001 : 0) | (has[1] ? 0x0010 : 0);
    cap.t_done = t + FFT_N * (has[1] ? ts[1] : ts[0]);
    for (int c = 0; c < 2; c++)
    {
        for (int n = 0; n < FFT_N; n++)
        {
            cap.fft[c][n] = has[c] ? (int16_t)lround(motor(c ? SPD : CUR, t + n * ts[c])) : 0;
        }
    }
}

static void start_motor_response(void)
{
    int item[2] = { mem[5][0x09] >> 8, mem[5][0x09] & 0xFF };
    double ts = (mem[5][0x11] ? mem[5][0x11] : 1) * 0.0001;
    double t = trigger_time(item[0] ? item[0] : item[1], now(), ts, mem[5][0x10] >> 4 & 0xF, (int16_t)mem[5][0x12]);
    cap.kind = 2;
    cap.done_status = 0x0001;
    cap.t_done = t + MR_N * ts;
    for (int c = 0; c < 2; c++)
    {
        for (int n = 0; n < MR_N; n++)
        {
            cap.mr[c][n] = (int32_t)lround(motor(item[c] <= CUR ? item[c] : NONE, t + n * ts));
        }
    }
}

static void load_parameters(void)
{
    memcpy(&mem[3][0], initial_parameters[0], sizeof initial_parameters[0]);
    memcpy(&mem[19][0], initial_parameters[1], sizeof initial_parameters[1]);
}

static void init_device(void)
{
    const char *s = getenv("SDA_STATION");
    load_parameters();
    mem[2][0x31] = s ? (uint16_t)atoi(s) : 1;
    mem[2][0x51] = 0x0001;
    ready = 1;
}

/* 讀取一個字: 起始命令 c 的第 i 個字 (共 count 個字) */
static uint16_t read_word(int g, int c, int i, int count)
{
    if (g == 4 && c == 0x51 && count == 1)
    {
        return mem[2][0x51];   /* 型號; 4/0x51 也是 FFT 電流第 16 塊 (讀 28 個字) */
    }
    if (g == 4 && c >= 0x41 && c < 0x41 + 37)
    {
        int n = (c - 0x41) * BLOCK_WORDS + i;
        return n < FFT_N ? (uint16_t)cap.fft[0][n] : 0;
    }
    if (g == 4 && c >= 0xA1 && c < 0xA1 + 37)
    {
        int n = (c - 0xA1) * BLOCK_WORDS + i;
        if (cap.kind == 2)
        {
            int32_t v = n / 2 < MR_N ? cap.mr[mem[5][0x14] == 0x1111][n / 2] : 0;
            return (uint16_t)(n % 2 ? (uint32_t)v >> 16 : (uint32_t)v & 0xFFFF);
        }
        return n < FFT_N ? (uint16_t)cap.fft[1][n] : 0;
    }
    c += i;
    if (c > 0xFF)
    {
        return 0;
    }
    if (g == 4 && c == 0x30 && cap.kind)
    {
        return now() >= cap.t_done ? cap.done_status : 0;
    }
    if (g == 4 && c == 0x11)
    {
        return mem[3][41];
    }
    return mem[g][c];
}

static void write_word(int g, int c, uint16_t v)
{
    mem[g][c] = v;
    if (g == 7 && c == 0x33)
    {
        mem[2][0x00] = v != 0;
    }
    else if (g == 7 && c == 0x31 && v == 0x5757)
    {
        detect.on = 1;
        detect.t0 = now();
        detect.r0 = mem[3][0x32];
    }
    else if (g == 7 && c == 0x36 && v == 0x5757)
    {
        detect.on = 0;
        mem[7][0x31] = 0;
    }
    else if (g == 6 && c == 0x21 && v == 0x1EA5)
    {
        load_parameters();
    }
    else if (g == 5 && c == 0x42 && v == 0x5757)
    {
        start_fft();
    }
    else if (g == 5 && c == 0x13 && v == 0x0001)
    {
        start_motor_response();
    }
}

static int hex(uint8_t ch)
{
    if (ch >= '0' && ch <= '9') return ch - '0';
    if (ch >= 'A' && ch <= 'F') return ch - 'A' + 10;
    if (ch >= 'a' && ch <= 'f') return ch - 'a' + 10;
    return -1;
}

/* 依 7/0x33 的命令把工作台移到現在, 更新 7/0x48 與 7/0x49 */
static void move_table(void)
{
    double t = now(), dt = table.t ? t - table.t : 0, step = mem[7][0x32] / 60.0 * PULSE_PER_REV * dt;
    uint16_t cmd = mem[7][0x33];
    table.t = t;
    if (cmd == 0x0003 || cmd == 0x0005)
    {
        table.pos += (cmd == 0x0003) ? step : -step;
    }
    else if (cmd == 0x0007 || cmd == 0x0009)
    {
        int k = (cmd == 0x0007) ? 0x44 : 0x46;
        double target = (int16_t)mem[7][k + 1] * (double)PULSE_PER_REV + (int16_t)mem[7][k];
        table.pos = (fabs(target - table.pos) <= step) ? target : table.pos + ((target > table.pos) ? step : -step);
    }
    long p = lround(floor(table.pos)), rev = (long)floor((double)p / PULSE_PER_REV);
    mem[7][0x49] = (uint16_t)(int16_t)rev;
    mem[7][0x48] = (uint16_t)(p - rev * PULSE_PER_REV);
}

/* 處理一個 Modbus-ASCII 請求, 回應寫入 r, 傳回長度 (0 = 不回應) */
static int answer(const uint8_t *f, int len, uint8_t *r)
{
    uint8_t b[2048];
    int nb = (len - 3) / 2, sum = 0;
    if (len < 15 || len % 2 == 0 || f[0] != ':' || f[len - 2] != '\r' || f[len - 1] != '\n')
    {
        return 0;
    }
    for (int i = 0; i < nb; i++)
    {
        int h = hex(f[1 + 2 * i]), l = hex(f[2 + 2 * i]);
        if (h < 0 || l < 0)
        {
            return 0;
        }
        b[i] = (uint8_t)(h << 4 | l);
        sum += b[i];
    }
    nb--;   /* 不含 LRC */
    if ((sum & 0xFF) != 0 || (b[0] != 0 && b[0] != mem[2][0x31]))
    {
        return 0;
    }
    move_table();
    if (detect.on)
    {
        mem[3][0x32] = (uint16_t)lround(INERTIA_RATIO + (detect.r0 - INERTIA_RATIO) * exp(-(now() - detect.t0) / 0.5));
    }
    int g = b[2], c = b[3];
    if (b[1] == 0x06 && nb >= 6 && nb % 2 == 0)
    {
        for (int i = 0; 4 + 2 * i < nb && c + i <= 0xFF; i++)
        {
            write_word(g, c + i, (uint16_t)(b[4 + 2 * i] << 8 | b[5 + 2 * i]));
        }
        memcpy(r, f, len);
        return len;
    }
    int count = nb == 6 ? b[4] << 8 | b[5] : 0;
    if (b[1] != 0x03 || count < 1 || count > 125)
    {
        return 0;
    }
    uint8_t o[256] = { b[0], 0x03, (uint8_t)(2 * count) };
    int no = 3;
    for (int i = 0; i < count; i++)
    {
        uint16_t v = read_word(g, c, i, count);
        o[no++] = v >> 8;
        o[no++] = v & 0xFF;
    }
    for (sum = 0, len = 0; len < no; len++)
    {
        sum += o[len];
    }
    o[no++] = (uint8_t)-sum;
    r[0] = ':';
    for (int i = 0; i < no; i++)
    {
        r[1 + 2 * i] = "0123456789ABCDEF"[o[i] >> 4];
        r[2 + 2 * i] = "0123456789ABCDEF"[o[i] & 0xF];
    }
    r[1 + 2 * no] = '\r';
    r[2 + 2 * no] = '\n';
    return 3 + 2 * no;
}

/* 主機要求讀取: 排入 [狀態, 長度] + 回應 */
static void queue_reply(void)
{
    uint8_t r[4096];
    int n = answer(dev.in, dev.in_len, r);
    if (getenv("SDA_UNPLUGGED"))
    {
        return;
    }
    if (n && getenv("SDA_BAD_LRC"))
    {
        r[n - 3] ^= 1;
    }
    if (dev.out_pos == dev.out_len)
    {
        dev.out_pos = dev.out_len = 0;
    }
    if (dev.out_len + 3 + n > (int)sizeof dev.out)
    {
        return;
    }
    dev.out[dev.out_len++] = n ? 0 : 3;
    dev.out[dev.out_len++] = n & 0xFF;
    dev.out[dev.out_len++] = n >> 8;
    memcpy(dev.out + dev.out_len, r, n);
    dev.out_len += n;
}

static int valid(void *handle)
{
    return handle == (void *)&dev;
}

int GetUsbDevicesNum(int *nDevices)
{
    *nDevices = getenv("SDA_UNPLUGGED") ? 0 : 1;
    return SI_SUCCESS;
}

int GetDeviceSerialNumber(int devID, uint8_t *buf)
{
    if (devID != 0)
    {
        return SI_DEVICE_NOT_FOUND;
    }
    memcpy(buf, "SDA000001", 9);
    return SI_SUCCESS;
}

int OpenUsbDevice(int devID, void **handle)
{
    if (devID != 0)
    {
        return SI_DEVICE_NOT_FOUND;
    }
    pthread_mutex_lock(&lock);
    if (!ready)
    {
        init_device();
    }
    dev.in_len = dev.in_need = dev.out_len = dev.out_pos = 0;
    pthread_mutex_unlock(&lock);
    *handle = &dev;
    return SI_SUCCESS;
}

int CloseUsbDevice(void *handle)
{
    return valid(handle) ? SI_SUCCESS : SI_INVALID_HANDLE;
}

int UsbDeviceWrite(void *handle, const uint8_t *buffer, int size, int *written, uint32_t timeout)
{
    int status = SI_SUCCESS;
    (void)timeout;
    *written = 0;
    if (!valid(handle) || size < 0)
    {
        return SI_INVALID_HANDLE;
    }
    pthread_mutex_lock(&lock);
    if (dev.in_need > 0)
    {
        int n = size < dev.in_need ? size : dev.in_need;
        memcpy(dev.in + dev.in_len, buffer, n);
        dev.in_len += n;
        dev.in_need -= n;
    }
    else if (size == 3 && buffer[0] == 1 && (buffer[1] | buffer[2] << 8) <= (int)sizeof dev.in)
    {
        dev.in_len = 0;
        dev.in_need = buffer[1] | buffer[2] << 8;
    }
    else if (size == 3 && buffer[0] == 0)
    {
        queue_reply();
    }
    else
    {
        status = SI_INVALID_PARAMETER;
    }
    pthread_mutex_unlock(&lock);
    *written = status == SI_SUCCESS ? size : 0;
    return status;
}

int UsbDeviceRead(void *handle, uint8_t *buffer, int size, int *bytesRead, uint32_t timeout)
{
    (void)timeout;
    *bytesRead = 0;
    if (!valid(handle))
    {
        return SI_INVALID_HANDLE;
    }
    pthread_mutex_lock(&lock);
    int n = dev.out_len - dev.out_pos;
    n = size < n ? size : n;
    memcpy(buffer, dev.out + dev.out_pos, n);
    dev.out_pos += n;
    pthread_mutex_unlock(&lock);
    *bytesRead = n;
    return n > 0 ? SI_SUCCESS : SI_READ_TIMED_OUT;
}

int CheckRXQueue(void *handle, int *numBytesInQueue, int *queueStatus)
{
    if (!valid(handle))
    {
        return SI_INVALID_HANDLE;
    }
    pthread_mutex_lock(&lock);
    *numBytesInQueue = dev.out_len - dev.out_pos;
    pthread_mutex_unlock(&lock);
    *queueStatus = *numBytesInQueue ? 2 : 0;   /* SI_RX_READY : SI_RX_EMPTY */
    return SI_SUCCESS;
}
