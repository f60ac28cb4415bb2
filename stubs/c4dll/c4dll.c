/*
 * Stand-in for the CodeBase engine (c4dll.dll), a native Windows library that can't be had off
 * Windows. It is built by src/Imports.csproj into libc4dll.so beside Imports.exe, where Mono finds
 * c4dll.dll's exports; on Windows the real c4dll.dll serves and this file is not built.
 *
 * It exports the functions that the wrappers in src/CodeBase import, written from those callers:
 * read-only dBASE tables (.DBF), index tags kept in a plain text file of this stand-in's own beside
 * the table (<table>.TAG, one tag a line: name, key expression, and UNIQUE where each key is kept
 * once), dBASE expressions, relations (a query and a sort on one table) and report handles. The
 * report renderer is not rebuilt: a report can be retrieved and run, and draws nothing.
 * Handles are small positive ints, never pointers; 0 is none.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define E_OPEN -60
#define E_FIELD -210
#define E_TAG -330
#define E_EXPR -400
#define E_SKIP -1100
#define E_HANDLE -900
#define R_AFTER 2
#define R_EOF 3
#define R_BOF 4

enum { T_CODE = 1, T_DATA, T_INDEX, T_TAG, T_FIELD, T_EXPR, T_RELATE, T_REPORT };

#define MAXH 65536
static int htype[MAXH];
static void *hobj[MAXH];

static int hnew(int type, void *obj)
{
    for (int h = 1; h < MAXH; h++)
        if (!htype[h]) { htype[h] = type; hobj[h] = obj; return h; }
    return 0;
}
static void *hget(int h, int type) { return (h > 0 && h < MAXH && htype[h] == type) ? hobj[h] : NULL; }
static void hfree(int h) { if (h > 0 && h < MAXH) { free(hobj[h]); htype[h] = 0; hobj[h] = NULL; } }

typedef struct { int err; int autoOpen; } Code;
typedef struct { char name[11]; char type; int off, len, dec; } Fld;
typedef struct {
    int code; char path[1024];
    unsigned char *buf, *blank; long nrec; int hlen, rlen, nfld; Fld *f;
    long rec;          /* current record, 1..nrec; nrec + 1 past the end, 0 before the start */
    int sel; long tpos; /* selected tag and the position in its order */
} Data;
typedef struct Node Node;
typedef struct { int data; char name[32]; long n; long *recs; char **keys; } Tag;
typedef struct { int data; int fld; } Field;
typedef struct { int data; Node *root; char *src; } Expr;
typedef struct { int data; Node *query, *sort; long *set; long n, pos; int built, back; } Relate;
typedef struct { int code; int parent, toScreen, printer; } Report;

static Code noCode;
static Code *code_of(int c) { Code *cd = hget(c, T_CODE); return cd ? cd : &noCode; }
static int set_err(int c, int err) { code_of(c)->err = err; return err; }

/* ---- errors and the engine ---- */
int code4init(void)
{
    Code *cd = calloc(1, sizeof(Code));
    cd->autoOpen = 1;
    return hnew(T_CODE, cd);
}
void code4autoOpen(int c, int flag) { code_of(c)->autoOpen = flag; }
int code4errorCode(int c, int newCode)
{
    int old = code_of(c)->err;
    if (newCode != -5) code_of(c)->err = newCode;
    return old;
}
int error4(int c, int errCode, int extraInfo)
{
    set_err(c, errCode);
    fprintf(stderr, "CodeBase error %d (%d)\n", errCode, extraInfo);
    return errCode;
}

/* ---- tables ---- */
static void file_path(char *out, const char *name, const char *ext)
{
    snprintf(out, 1000, "%s", name ? name : "");
    for (char *p = out; *p; p++) if (*p == '\\') *p = '/';
    char *slash = strrchr(out, '/');
    if (!strchr(slash ? slash : out, '.')) strcat(out, ext);
}
static unsigned char *read_file(const char *path, long *size)
{
    FILE *fp = fopen(path, "rb");
    if (!fp) return NULL;
    fseek(fp, 0, SEEK_END);
    *size = ftell(fp);
    fseek(fp, 0, SEEK_SET);
    unsigned char *b = malloc(*size + 1);
    if (fread(b, 1, *size, fp) != (size_t)*size) { free(b); b = NULL; }
    else b[*size] = 0;
    fclose(fp);
    return b;
}
static unsigned char *record(Data *d)
{
    return (d->rec >= 1 && d->rec <= d->nrec) ? d->buf + d->hlen + (d->rec - 1) * d->rlen : d->blank;
}
static int index_open(int data, const char *name, int quiet);

int d4open(int c, const char *name)
{
    char path[1024];
    long size;
    file_path(path, name, ".DBF");
    unsigned char *b = read_file(path, &size);
    if (!b || size < 32) { free(b); return set_err(c, E_OPEN), 0; }
    Data *d = calloc(1, sizeof(Data));
    d->code = c; d->buf = b;
    snprintf(d->path, sizeof d->path, "%s", path);
    d->nrec = b[4] | b[5] << 8 | b[6] << 16 | (long)b[7] << 24;
    d->hlen = b[8] | b[9] << 8;
    d->rlen = b[10] | b[11] << 8;
    d->f = calloc((d->hlen - 32) / 32 + 1, sizeof(Fld));
    for (int p = 32, off = 1; p + 32 <= d->hlen && b[p] != 0x0D; p += 32, d->nfld++) {
        Fld *f = &d->f[d->nfld];
        memcpy(f->name, b + p, 10);
        f->type = b[p + 11]; f->len = b[p + 16]; f->dec = b[p + 17]; f->off = off;
        off += f->len;
    }
    d->blank = malloc(d->rlen);
    memset(d->blank, ' ', d->rlen);
    d->rec = d->nrec ? 1 : 0;
    int h = hnew(T_DATA, d);
    if (code_of(c)->autoOpen) index_open(h, NULL, 1);
    return h;
}
int d4codeBase(int data) { Data *d = hget(data, T_DATA); return d ? d->code : 0; }
long d4recNo(int data) { Data *d = hget(data, T_DATA); return d ? d->rec : -1; }
int d4close(int data)
{
    Data *d = hget(data, T_DATA);
    if (!d) return E_HANDLE;
    for (int h = 1; h < MAXH; h++)
        if ((htype[h] == T_TAG && ((Tag *)hobj[h])->data == data) ||
            (htype[h] == T_FIELD && ((Field *)hobj[h])->data == data)) {
            if (htype[h] == T_TAG) {
                Tag *t = hobj[h];
                for (long i = 0; i < t->n; i++) free(t->keys[i]);
                free(t->keys); free(t->recs);
            }
            hfree(h);
        }
    free(d->buf); free(d->blank); free(d->f);
    hfree(data);
    return 0;
}
int d4field(int data, const char *name)
{
    Data *d = hget(data, T_DATA);
    if (!d) return 0;
    for (int i = 0; i < d->nfld; i++)
        if (!strcasecmp(d->f[i].name, name)) {
            Field *f = malloc(sizeof(Field));
            f->data = data; f->fld = i;
            return hnew(T_FIELD, f);
        }
    return set_err(d->code, E_FIELD), 0;
}
int f4len(int field)
{
    Field *f = hget(field, T_FIELD);
    Data *d = f ? hget(f->data, T_DATA) : NULL;
    return d ? d->f[f->fld].len : 0;
}
void f4strW(int field, char *buff)
{
    Field *f = hget(field, T_FIELD);
    Data *d = f ? hget(f->data, T_DATA) : NULL;
    if (!d) { buff[0] = 0; return; }
    memcpy(buff, record(d) + d->f[f->fld].off, d->f[f->fld].len);
    buff[d->f[f->fld].len] = 0;
}

/* ---- expressions: fields, 'strings', numbers, + = <> # < > <= >= .AND. .OR. .NOT. ( ) ---- */
enum { N_FIELD, N_STR, N_NUM, N_BOOL, N_ADD, N_EQ, N_NE, N_LT, N_GT, N_LE, N_GE, N_AND, N_OR, N_NOT };
struct Node { int op; char type; int len, dec; Node *a, *b; int fld; char *s; double num; };
typedef struct { char type; char *s; int len; double n; int dec; int b; } Val;
typedef struct { const char *p; Data *d; int bad; } Parser;

static Node *node(int op, char type, Node *a, Node *b)
{
    Node *n = calloc(1, sizeof(Node));
    n->op = op; n->type = type; n->a = a; n->b = b;
    return n;
}
static void node_free(Node *n)
{
    if (!n) return;
    node_free(n->a); node_free(n->b); free(n->s); free(n);
}
static void skip_ws(Parser *ps) { while (isspace((unsigned char)*ps->p)) ps->p++; }
static int word(Parser *ps, const char *w)
{
    skip_ws(ps);
    size_t n = strlen(w);
    if (strncasecmp(ps->p, w, n)) return 0;
    ps->p += n;
    return 1;
}
static Node *p_or(Parser *ps);
static Node *p_prim(Parser *ps)
{
    skip_ws(ps);
    const char *p = ps->p;
    if (*p == '(') {
        ps->p++;
        Node *n = p_or(ps);
        if (!word(ps, ")")) ps->bad = 1;
        return n;
    }
    if (*p == '\'' || *p == '"') {
        const char *end = strchr(p + 1, *p);
        if (!end) { ps->bad = 1; return node(N_STR, 'C', 0, 0); }
        Node *n = node(N_STR, 'C', 0, 0);
        n->len = end - p - 1;
        n->s = strndup(p + 1, n->len);
        ps->p = end + 1;
        return n;
    }
    if (isdigit((unsigned char)*p) || (*p == '.' && isdigit((unsigned char)p[1]))) {
        char *end;
        Node *n = node(N_NUM, 'N', 0, 0);
        n->num = strtod(p, &end);
        n->len = end - p;
        const char *dot = memchr(p, '.', end - p);
        n->dec = dot ? end - dot - 1 : 0;
        ps->p = end;
        return n;
    }
    if (word(ps, ".T.") || word(ps, ".F.")) {
        Node *n = node(N_BOOL, 'L', 0, 0);
        n->num = toupper((unsigned char)ps->p[-2]) == 'T';
        n->len = 1;
        return n;
    }
    if (isalpha((unsigned char)*p) || *p == '_') {
        while (isalnum((unsigned char)*ps->p) || *ps->p == '_') ps->p++;
        for (int i = 0; i < ps->d->nfld; i++)
            if (strlen(ps->d->f[i].name) == (size_t)(ps->p - p) && !strncasecmp(ps->d->f[i].name, p, ps->p - p)) {
                Fld *f = &ps->d->f[i];
                Node *n = node(N_FIELD, f->type == 'N' || f->type == 'F' ? 'N' : f->type == 'L' ? 'L' : 'C', 0, 0);
                n->fld = i; n->len = f->len; n->dec = f->dec;
                return n;
            }
    }
    ps->bad = 1;
    return node(N_STR, 'C', 0, 0);
}
static Node *p_add(Parser *ps)
{
    Node *n = p_prim(ps);
    while (word(ps, "+")) {
        Node *r = p_prim(ps);
        if (n->type != r->type || n->type == 'L') ps->bad = 1;
        n = node(N_ADD, n->type, n, r);
        n->len = n->type == 'C' ? n->a->len + r->len : (n->a->len > r->len ? n->a->len : r->len);
        n->dec = n->a->dec > r->dec ? n->a->dec : r->dec;
    }
    return n;
}
static Node *p_cmp(Parser *ps)
{
    static const char *ops[] = { "<>", "<=", ">=", "#", "=", "<", ">" };
    static const int codes[] = { N_NE, N_LE, N_GE, N_NE, N_EQ, N_LT, N_GT };
    Node *n = p_add(ps);
    for (int i = 0; i < 7; i++)
        if (word(ps, ops[i])) {
            Node *r = p_add(ps);
            if (n->type != r->type || (n->type == 'L' && codes[i] != N_EQ && codes[i] != N_NE)) ps->bad = 1;
            n = node(codes[i], 'L', n, r);
            n->len = 1;
            break;
        }
    return n;
}
static Node *p_not(Parser *ps)
{
    if (word(ps, ".NOT.")) {
        Node *a = p_not(ps);
        if (a->type != 'L') ps->bad = 1;
        Node *n = node(N_NOT, 'L', a, 0);
        n->len = 1;
        return n;
    }
    return p_cmp(ps);
}
static Node *p_and(Parser *ps)
{
    Node *n = p_not(ps);
    while (word(ps, ".AND.")) {
        n = node(N_AND, 'L', n, p_not(ps));
        if (n->a->type != 'L' || n->b->type != 'L') ps->bad = 1;
        n->len = 1;
    }
    return n;
}
static Node *p_or(Parser *ps)
{
    Node *n = p_and(ps);
    while (word(ps, ".OR.")) {
        n = node(N_OR, 'L', n, p_and(ps));
        if (n->a->type != 'L' || n->b->type != 'L') ps->bad = 1;
        n->len = 1;
    }
    return n;
}
static Node *parse(Data *d, const char *src)
{
    Parser ps = { src ? src : "", d, 0 };
    Node *n = p_or(&ps);
    skip_ws(&ps);
    if (ps.bad || *ps.p) { node_free(n); return NULL; }
    return n;
}

static int cmp_str(const Val *a, const Val *b, int rightLen)
{
    int n = rightLen ? b->len : (a->len > b->len ? a->len : b->len);
    for (int i = 0; i < n; i++) {
        unsigned char x = i < a->len ? a->s[i] : ' ', y = i < b->len ? b->s[i] : ' ';
        if (x != y) return x < y ? -1 : 1;
    }
    return 0;
}
static Val eval(Data *d, Node *n)
{
    Val v = { n->type, NULL, n->len, 0, n->dec, 0 };
    if (n->op == N_FIELD) {
        const char *p = (const char *)record(d) + d->f[n->fld].off;
        if (n->type == 'N') { char tmp[64]; snprintf(tmp, sizeof tmp, "%.*s", n->len, p); v.n = atof(tmp); }
        else if (n->type == 'L') v.b = strchr("TtYy", *p) != NULL;
        else { v.s = malloc(n->len + 1); memcpy(v.s, p, n->len); v.s[n->len] = 0; }
        return v;
    }
    if (n->op == N_STR) { v.s = strdup(n->s ? n->s : ""); return v; }
    if (n->op == N_NUM) { v.n = n->num; return v; }
    if (n->op == N_BOOL) { v.b = (int)n->num; return v; }
    if (n->op == N_NOT) { Val a = eval(d, n->a); v.b = !a.b; return v; }
    Val a = eval(d, n->a);
    if (n->op == N_AND && !a.b) return v;
    if (n->op == N_OR && a.b) { v.b = 1; return v; }
    Val b = eval(d, n->b);
    int c = 0;
    if (n->op == N_ADD && n->type == 'C') {
        v.s = malloc(a.len + b.len + 1);
        memcpy(v.s, a.s, a.len); memcpy(v.s + a.len, b.s, b.len); v.s[a.len + b.len] = 0;
    } else if (n->op == N_ADD) v.n = a.n + b.n;
    else if (n->op == N_AND || n->op == N_OR) v.b = b.b;
    else {
        if (a.type == 'C') c = cmp_str(&a, &b, n->op == N_EQ || n->op == N_NE);
        else if (a.type == 'N') c = a.n < b.n ? -1 : a.n > b.n;
        else c = a.b - b.b;
        v.b = n->op == N_EQ ? c == 0 : n->op == N_NE ? c != 0 : n->op == N_LT ? c < 0 :
              n->op == N_GT ? c > 0 : n->op == N_LE ? c <= 0 : c >= 0;
    }
    free(a.s); free(b.s);
    return v;
}
/* The value as the engine shows it: strings as they are, numbers right-aligned in their width. */
static char *val_str(Val *v)
{
    if (v->type == 'C') return v->s;
    char *s = malloc(v->len + 64);
    if (v->type == 'L') strcpy(s, v->b ? "T" : "F");
    else snprintf(s, v->len + 64, "%*.*f", v->len, v->dec, v->n);
    return s;
}

int expr4parseLow(int data, const char *expression, int tagFile)
{
    Data *d = hget(data, T_DATA);
    if (!d) return 0;
    Node *root = parse(d, expression);
    if (!root) return set_err(d->code, E_EXPR), 0;
    Expr *e = malloc(sizeof(Expr));
    e->data = data; e->root = root; e->src = strdup(expression);
    return hnew(T_EXPR, e);
}
static Expr *expr_get(int expr, Data **d)
{
    Expr *e = hget(expr, T_EXPR);
    *d = e ? hget(e->data, T_DATA) : NULL;
    return *d ? e : NULL;
}
double expr4double(int expr)
{
    Data *d;
    Expr *e = expr_get(expr, &d);
    if (!e) return 0;
    Val v = eval(d, e->root);
    double r = v.type == 'N' ? v.n : v.type == 'L' ? v.b : atof(v.s);
    free(v.s);
    return r;
}
int expr4dataCB(int expr) { Data *d; Expr *e = expr_get(expr, &d); return e ? e->data : 0; }
void expr4freeCB(int expr)
{
    Expr *e = hget(expr, T_EXPR);
    if (!e) return;
    node_free(e->root); free(e->src);
    hfree(expr);
}
int expr4lenCB(int expr) { Data *d; Expr *e = expr_get(expr, &d); return e ? e->root->len : 0; }
short expr4nullLow(int expr, short forAdd) { return 0; }
void expr4sourceW(int expr, char *buff)
{
    Expr *e = hget(expr, T_EXPR);
    snprintf(buff, 512, "%s", e ? e->src : "");
}
void expr4strW(int expr, char *buff)
{
    Data *d;
    Expr *e = expr_get(expr, &d);
    if (!e) { buff[0] = 0; return; }
    Val v = eval(d, e->root);
    char *s = val_str(&v);
    memcpy(buff, s, e->root->len);
    buff[e->root->len] = 0;
    if (s != v.s) free(s);
    free(v.s);
}
short expr4typeCB(int expr) { Data *d; Expr *e = expr_get(expr, &d); return e ? e->root->type : 0; }
int expr4true(int expr)
{
    Data *d;
    Expr *e = expr_get(expr, &d);
    if (!e || e->root->type != 'L') return 0;
    Val v = eval(d, e->root);
    return v.b;
}

/* ---- index tags ---- */
static char **sortKeys;
static int key_cmp(const void *x, const void *y)
{
    long a = *(const long *)x, b = *(const long *)y;
    int c = strcmp(sortKeys[a - 1], sortKeys[b - 1]);
    return c ? c : (a > b) - (a < b);
}
static char *key_of(Data *d, Node *root)
{
    Val v = eval(d, root);
    char *s = val_str(&v);
    if (s != v.s) free(v.s);
    return s;
}
/* Opens the table's tag file (by default the one beside the table) and builds each tag in memory. */
static int index_open(int data, const char *name, int quiet)
{
    Data *d = hget(data, T_DATA);
    if (!d) return 0;
    char path[1024], line[1024];
    file_path(path, name && *name ? name : d->path, ".TAG");
    if (!(name && *name)) strcpy(strrchr(path, '.'), ".TAG");
    FILE *fp = fopen(path, "r");
    if (!fp) return quiet ? 0 : (set_err(d->code, E_OPEN), 0);
    long keep = d->rec;
    while (fgets(line, sizeof line, fp)) {
        char tname[32], *expr, *end;
        if (sscanf(line, "%31s", tname) != 1) continue;
        expr = strstr(line, tname) + strlen(tname);
        end = expr + strlen(expr);
        while (end > expr && isspace((unsigned char)end[-1])) *--end = 0;
        int unique = end - expr > 7 && !strcasecmp(end - 6, "UNIQUE") && isspace((unsigned char)end[-7]);
        if (unique) end[-6] = 0;
        Node *root = parse(d, expr);
        if (!root) { set_err(d->code, E_EXPR); continue; }
        Tag *t = calloc(1, sizeof(Tag));
        t->data = data;
        snprintf(t->name, sizeof t->name, "%s", tname);
        t->recs = malloc((d->nrec + 1) * sizeof(long));
        char **keys = malloc((d->nrec + 1) * sizeof(char *));
        for (d->rec = 1; d->rec <= d->nrec; d->rec++) {
            keys[d->rec - 1] = key_of(d, root);
            t->recs[d->rec - 1] = d->rec;
        }
        sortKeys = keys;
        qsort(t->recs, d->nrec, sizeof(long), key_cmp);
        t->keys = malloc((d->nrec + 1) * sizeof(char *));
        for (long i = 0; i < d->nrec; i++) {
            char *k = keys[t->recs[i] - 1];
            if (unique && t->n && !strcmp(t->keys[t->n - 1], k)) continue;
            t->recs[t->n] = t->recs[i];
            t->keys[t->n++] = strdup(k);
        }
        for (long i = 0; i < d->nrec; i++) free(keys[i]);
        free(keys);
        node_free(root);
        hnew(T_TAG, t);
    }
    fclose(fp);
    d->rec = keep;
    int *idx = malloc(sizeof(int));
    *idx = data;
    return hnew(T_INDEX, idx);
}
int i4open(int data, const char *name) { return index_open(data, name, 0); }
int d4tag(int data, const char *name)
{
    Data *d = hget(data, T_DATA);
    if (!d) return 0;
    for (int h = 1; h < MAXH; h++)
        if (htype[h] == T_TAG && ((Tag *)hobj[h])->data == data && !strcasecmp(((Tag *)hobj[h])->name, name))
            return h;
    return set_err(d->code, E_TAG), 0;
}
int d4tagSelect(int data, int tag)
{
    Data *d = hget(data, T_DATA);
    Tag *t = hget(tag, T_TAG);
    if (!d) return E_HANDLE;
    d->sel = t ? tag : 0;
    d->tpos = 0;
    if (t) while (d->tpos < t->n && t->recs[d->tpos] != d->rec) d->tpos++;
    return 0;
}
static int go(Data *d, Tag *t, long pos)
{
    long n = t ? t->n : d->nrec;
    if (pos >= n) { d->tpos = n; d->rec = d->nrec + 1; return R_EOF; }
    if (pos < 0) { d->tpos = -1; d->rec = 0; return R_BOF; }
    d->tpos = pos;
    d->rec = t ? t->recs[pos] : pos + 1;
    return 0;
}
int d4seek(int data, const char *value)
{
    Data *d = hget(data, T_DATA);
    if (!d) return E_HANDLE;
    Tag *t = hget(d->sel, T_TAG);
    if (!t) return set_err(d->code, E_TAG);
    size_t n = strlen(value);
    long lo = 0, hi = t->n;
    while (lo < hi) {
        long mid = (lo + hi) / 2;
        if (strncmp(t->keys[mid], value, n) < 0) lo = mid + 1; else hi = mid;
    }
    if (go(d, t, lo)) return R_EOF;
    return strncmp(t->keys[lo], value, n) ? R_AFTER : 0;
}
int d4skip(int data, int n)
{
    Data *d = hget(data, T_DATA);
    if (!d) return E_HANDLE;
    Tag *t = hget(d->sel, T_TAG);
    return go(d, t, (t ? d->tpos : d->rec - 1) + n);
}

/* ---- relations: the records of one table that a query keeps, in a sort's order ---- */
static Relate *rel(int r, Data **d)
{
    Relate *rl = hget(r, T_RELATE);
    *d = rl ? hget(rl->data, T_DATA) : NULL;
    return *d ? rl : NULL;
}
static void rel_build(Relate *r, Data *d)
{
    long keep = d->rec, n = 0;
    Tag *t = hget(d->sel, T_TAG);
    long total = t ? t->n : d->nrec;
    free(r->set);
    r->set = malloc((total + 1) * sizeof(long));
    for (long i = 0; i < total; i++) {
        d->rec = t ? t->recs[i] : i + 1;
        if (r->query) { Val v = eval(d, r->query); if (!v.b) continue; }
        r->set[n++] = d->rec;
    }
    if (r->sort) {
        char **keys = calloc(d->nrec + 1, sizeof(char *));
        long *order = malloc((n + 1) * sizeof(long));
        for (long i = 0; i < n; i++) { d->rec = r->set[i]; keys[r->set[i] - 1] = key_of(d, r->sort); }
        for (long i = 0; i < n; i++) order[i] = r->set[i];
        sortKeys = keys;
        qsort(order, n, sizeof(long), key_cmp);
        memcpy(r->set, order, n * sizeof(long));
        for (long i = 0; i < d->nrec; i++) free(keys[i]);
        free(keys); free(order);
    }
    r->n = n; r->built = 1; r->pos = 0;
    d->rec = keep;
}
static int rel_go(Relate *r, Data *d, long pos)
{
    if (!r->built) rel_build(r, d);
    if (pos >= r->n) { r->pos = r->n; d->rec = d->nrec + 1; return R_EOF; }
    if (pos < 0) { r->pos = -1; d->rec = 0; return R_BOF; }
    r->pos = pos;
    d->rec = r->set[pos];
    return 0;
}
int relate4init(int data)
{
    if (!hget(data, T_DATA)) return 0;
    Relate *r = calloc(1, sizeof(Relate));
    r->data = data;
    return hnew(T_RELATE, r);
}
int relate4top(int r) { Data *d; Relate *rl = rel(r, &d); return rl ? rel_go(rl, d, 0) : E_HANDLE; }
int relate4bottom(int r)
{
    Data *d;
    Relate *rl = rel(r, &d);
    if (!rl) return E_HANDLE;
    if (!rl->built) rel_build(rl, d);
    return rel_go(rl, d, rl->n - 1);
}
int relate4skip(int r, int n)
{
    Data *d;
    Relate *rl = rel(r, &d);
    if (!rl) return E_HANDLE;
    if (n < 0 && !rl->back) return set_err(d->code, E_SKIP);
    return rel_go(rl, d, rl->pos + n);
}
int relate4eof(int r) { Data *d; Relate *rl = rel(r, &d); return !rl || (rl->built && rl->pos >= rl->n); }
unsigned int relate4count(int r)
{
    Data *d;
    Relate *rl = rel(r, &d);
    if (!rl) return 0;
    if (!rl->built) rel_build(rl, d);
    return rl->n;
}
int relate4doAll(int r)
{
    Data *d;
    Relate *rl = rel(r, &d);
    if (!rl) return E_HANDLE;
    return rl->built && rl->pos >= 0 && rl->pos < rl->n ? 0 : R_EOF;
}
void relate4changed(int r) { Data *d; Relate *rl = rel(r, &d); if (rl) rl->built = 0; }
int relate4lockAdd(int r) { Data *d; return rel(r, &d) ? 0 : E_HANDLE; }
int relate4optimizeable(int r) { return 0; }
int relate4skipEnable(int r, int doEnable)
{
    Data *d;
    Relate *rl = rel(r, &d);
    if (!rl) return E_HANDLE;
    rl->back = doEnable;
    return 0;
}
static int rel_set(int r, const char *src, int query)
{
    Data *d;
    Relate *rl = rel(r, &d);
    if (!rl) return E_HANDLE;
    Node *n = NULL;
    if (src && *src) {
        n = parse(d, src);
        if (!n || (query && n->type != 'L')) { node_free(n); return set_err(d->code, E_EXPR); }
    }
    if (query) { node_free(rl->query); rl->query = n; }
    else { node_free(rl->sort); rl->sort = n; }
    rl->built = 0;
    return 0;
}
int relate4querySet(int r, const char *query) { return rel_set(r, query, 1); }
int relate4sortSet(int r, const char *sort) { return rel_set(r, sort, 0); }
int relate4free(int r, int closeFiles)
{
    Relate *rl = hget(r, T_RELATE);
    if (!rl) return E_HANDLE;
    if (closeFiles) d4close(rl->data);
    node_free(rl->query); node_free(rl->sort); free(rl->set);
    hfree(r);
    return 0;
}

/* ---- reports: retrieved and kept with their settings; the renderer is not rebuilt ---- */
int report4retrieve(int c, const char *fileName, int openFiles, const char *dataPath)
{
    char path[1024];
    file_path(path, fileName, ".REP");
    FILE *fp = fopen(path, "rb");
    if (!fp) return set_err(c, E_OPEN), 0;
    fclose(fp);
    Report *r = calloc(1, sizeof(Report));
    r->code = c;
    return hnew(T_REPORT, r);
}
int report4parent(int r, int hWnd)
{
    Report *rp = hget(r, T_REPORT);
    if (!rp) return E_HANDLE;
    rp->parent = hWnd;
    return 0;
}
int report4toScreen(int r, int toScreen)
{
    Report *rp = hget(r, T_REPORT);
    if (!rp) return E_HANDLE;
    int old = rp->toScreen;
    rp->toScreen = toScreen;
    return old;
}
void report4printerSelect(int r) { Report *rp = hget(r, T_REPORT); if (rp) rp->printer = 1; }
int report4do(int r) { return hget(r, T_REPORT) ? 0 : E_HANDLE; }
void report4freeLow(int r, int freeRelate, int closeFiles, int printerFree) { if (hget(r, T_REPORT)) hfree(r); }
