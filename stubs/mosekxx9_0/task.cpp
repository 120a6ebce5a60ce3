/* Stand-in for the native solver library: the task core. Creating, cloning and deleting tasks,
 * errors and response classes, streams and the callback, and every put/get of the problem data
 * (variables, constraints, A, c, bounds, cones, semidefinite variables and symmetric matrices,
 * quadratic terms, names, max-num sizes, info items and parameters). Solutions, optimize and files
 * live in solution.cpp, optimize.cpp and files.cpp. */
#include "task.h"
#include <cmath>
#include <cstdlib>
#include <cstring>
#include <cerrno>
#include <climits>
#include <algorithm>
#include <set>

/* ---------- helpers ---------- */

#define FN (__func__ + 7) /* function name without the MSK_XX_ prefix */
#define TASK(p) Task *t = (Task *)(p); if (!t) return MSK_RES_ERR_NULL_TASK
#define NEED(p) do { if (!(p)) return t->error(MSK_RES_ERR_NULL_POINTER, "%s: argument '%s' is NULL", FN, #p); } while (0)
#define CHKIDX(i, n, what) do { long long i_ = (i), n_ = (n); if (i_ < 0 || i_ >= n_) return badidx(t, FN, what, i_, n_); } while (0)
#define TRY(x) do { int r_ = (x); if (r_ != MSK_RES_OK) return r_; } while (0)

static int badidx(Task *t, const char *fn, const char *what, long long i, long long n) {
  return t->error(i < 0 ? MSK_RES_ERR_INDEX_IS_TOO_SMALL : MSK_RES_ERR_INDEX_IS_TOO_LARGE,
                  "%s: %s index %lld is out of range [0,%lld)", fn, what, i, n);
}

/* Sizes the three solutions to the problem after its shape has changed. */
static void resync(Task *t) { for (int s = 0; s < NUM_SOL; ++s) t->sizesol(s); }

static bool validbk(int bk) { return bk >= BK_LO && bk <= BK_RA; }

static MSKint64t numanz(const Task *t) {
  MSKint64t n = 0;
  for (auto &r : t->arow) n += (MSKint64t)r.size();
  return n;
}
static MSKint64t numqnz(const Task *t) {
  MSKint64t n = (MSKint64t)t->qobj.size();
  for (auto &q : t->qcon) n += (MSKint64t)q.second.size();
  return n;
}
/* Keeps every max-num at least the current count (the task grows as needed). */
static void growmax(Task *t) {
  t->maxnumvar = std::max(t->maxnumvar, t->numvar());
  t->maxnumcon = std::max(t->maxnumcon, t->numcon());
  t->maxnumcone = std::max(t->maxnumcone, t->numcone());
  t->maxnumbarvar = std::max(t->maxnumbarvar, t->numbarvar());
  t->maxnumanz = std::max(t->maxnumanz, numanz(t));
  t->maxnumqnz = std::max(t->maxnumqnz, numqnz(t));
}

static int copyout(const std::string &s, MSKint64t maxlen, char *buf) {
  if (!buf || maxlen <= 0) return 0;
  size_t n = std::min((size_t)(maxlen - 1), s.size());
  memcpy(buf, s.data(), n); buf[n] = 0;
  return 0;
}

/* ---------- task lifetime, errors, streams, callback ---------- */

MSK_API int MSK_XX_maketask(void *env, int maxnumcon, int maxnumvar, void **task) {
  if (!task) return MSK_RES_ERR_NULL_POINTER;
  *task = nullptr;
  if (maxnumcon < 0 || maxnumvar < 0) return MSK_RES_ERR_INVALID_MAX_NUM;
  Task *t = new Task();
  t->env = (Env *)env;
  t->maxnumcon = maxnumcon; t->maxnumvar = maxnumvar;
  t->ipar.assign(num_ipar, 0);
  t->dpar.assign(num_dpar, 0.0);
  t->spar.assign(num_spar, std::string());
  resync(t);
  *task = t;
  return MSK_RES_OK;
}

/* The clone holds a copy of all data, parameters, solutions and info items. Linked streams and the
 * callback are not copied: their handles belong to the caller of the original task. */
MSK_API int MSK_XX_clonetask(void *task, void **clonedtask) {
  TASK(task);
  NEED(clonedtask);
  Task *c = new Task(*t);
  for (int s = 0; s < NUM_STREAM; ++s) { c->stream[s] = nullptr; c->streamhandle[s] = nullptr; }
  c->callback = nullptr; c->callbackhandle = nullptr;
  c->lastcode = MSK_RES_OK; c->lastmsg.clear();
  *clonedtask = c;
  return MSK_RES_OK;
}

MSK_API int MSK_XX_deletetask(void **task) {
  if (!task) return MSK_RES_ERR_NULL_POINTER;
  delete (Task *)*task;
  *task = nullptr;
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getlasterror64(void *task, int *lastrescode, uint64_t maxlen, uint64_t *msglen, char *msg) {
  TASK(task);
  if (lastrescode) *lastrescode = t->lastcode;
  if (msglen) *msglen = t->lastmsg.size();
  if (msg && maxlen > 0) copyout(t->lastmsg, (MSKint64t)std::min<uint64_t>(maxlen, INT64_MAX), msg);
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getresponseclass(int r, int *rc) {
  if (!rc) return MSK_RES_ERR_NULL_POINTER;
  if (r == MSK_RES_OK) *rc = 0;
  else if (r >= MSK_RES_FIRST_WRN && r < MSK_RES_FIRST_ERR) *rc = 1;
  else if (r >= MSK_RES_FIRST_ERR && r < MSK_RES_FIRST_TRM) *rc = 3;
  else if (r >= MSK_RES_FIRST_TRM && r < MSK_RES_END) *rc = 2;
  else { *rc = 4; return MSK_RES_ERR_UNKNOWN; }
  return MSK_RES_OK;
}

MSK_API int MSK_XX_linkfunctotaskstream(void *task, int whichstream, void *handle, StreamFunc func) {
  TASK(task);
  if (whichstream < 0 || whichstream >= NUM_STREAM)
    return t->error(MSK_RES_ERR_INVALID_STREAM, "%s: invalid stream %d", FN, whichstream);
  t->stream[whichstream] = func; t->streamhandle[whichstream] = handle;
  return MSK_RES_OK;
}

MSK_API int MSK_XX_unlinkfuncfromtaskstream(void *task, int whichstream) {
  TASK(task);
  if (whichstream < 0 || whichstream >= NUM_STREAM)
    return t->error(MSK_RES_ERR_INVALID_STREAM, "%s: invalid stream %d", FN, whichstream);
  t->stream[whichstream] = nullptr; t->streamhandle[whichstream] = nullptr;
  return MSK_RES_OK;
}

MSK_API int MSK_XX_putcallbackfunc(void *task, CallbackFunc cb, void *handle) {
  TASK(task);
  t->callback = cb; t->callbackhandle = cb ? handle : nullptr;
  return MSK_RES_OK;
}

/* No remote optimization service exists here and no job was ever submitted: no response. */
MSK_API int MSK_XX_asyncgetresult(void *task, const char *server, const char *port, const char *token,
                                  int *respavailable, int *resp, int *trm) {
  TASK(task);
  (void)server; (void)port; (void)token;
  NEED(respavailable); NEED(resp); NEED(trm);
  *respavailable = 0; *resp = MSK_RES_OK; *trm = MSK_RES_OK;
  return MSK_RES_OK;
}

/* ---------- sizes ---------- */

MSK_API int MSK_XX_appendvars(void *task, int num) {
  TASK(task);
  if (num < 0) return t->error(MSK_RES_ERR_NEGATIVE_APPEND, "%s: num = %d is negative", FN, num);
  size_t n = t->c.size() + num;
  t->c.resize(n, 0.0);
  t->bkx.resize(n, BK_FR); t->blx.resize(n, -MSK_INFINITY); t->bux.resize(n, MSK_INFINITY);
  t->vartype.resize(n, VT_CONT); t->varname.resize(n);
  growmax(t); resync(t);
  return MSK_RES_OK;
}

MSK_API int MSK_XX_appendcons(void *task, int num) {
  TASK(task);
  if (num < 0) return t->error(MSK_RES_ERR_NEGATIVE_APPEND, "%s: num = %d is negative", FN, num);
  size_t m = t->arow.size() + num;
  t->arow.resize(m);
  t->bkc.resize(m, BK_FR); t->blc.resize(m, -MSK_INFINITY); t->buc.resize(m, MSK_INFINITY);
  t->conname.resize(m);
  growmax(t); resync(t);
  return MSK_RES_OK;
}

MSK_API int MSK_XX_appendbarvars(void *task, int num, const int *dim) {
  TASK(task);
  if (num < 0) return t->error(MSK_RES_ERR_NEGATIVE_APPEND, "%s: num = %d is negative", FN, num);
  if (num > 0) NEED(dim);
  for (int k = 0; k < num; ++k)
    if (dim[k] < 1) return t->error(MSK_RES_ERR_BAR_VAR_DIM, "%s: dimension %d of entry %d is not positive", FN, dim[k], k);
  for (int k = 0; k < num; ++k) { t->barvardim.push_back(dim[k]); t->barvarname.emplace_back(); }
  growmax(t); resync(t);
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getnumvar(void *task, int *n) { TASK(task); NEED(n); *n = t->numvar(); return MSK_RES_OK; }
MSK_API int MSK_XX_getnumcon(void *task, int *n) { TASK(task); NEED(n); *n = t->numcon(); return MSK_RES_OK; }
MSK_API int MSK_XX_getnumcone(void *task, int *n) { TASK(task); NEED(n); *n = t->numcone(); return MSK_RES_OK; }
MSK_API int MSK_XX_getnumbarvar(void *task, int *n) { TASK(task); NEED(n); *n = t->numbarvar(); return MSK_RES_OK; }

MSK_API int MSK_XX_getdimbarvarj(void *task, int j, int *dim) {
  TASK(task); NEED(dim);
  CHKIDX(j, t->numbarvar(), "barvar");
  *dim = t->barvardim[j];
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getlenbarvarj(void *task, int j, MSKint64t *len) {
  TASK(task); NEED(len);
  CHKIDX(j, t->numbarvar(), "barvar");
  MSKint64t d = t->barvardim[j];
  *len = d * (d + 1) / 2;
  return MSK_RES_OK;
}

/* The max-num sizes: hints that the task keeps at least as large as the current counts. */
#define PUTMAX(name, field, type, count, code)                                                      \
  MSK_API int MSK_XX_##name(void *task, type v) {                                                   \
    TASK(task);                                                                                      \
    if (v < (type)(count))                                                                           \
      return t->error(code, "%s: %lld is less than the current number %lld", FN, (long long)v, (long long)(count)); \
    t->field = v;                                                                                    \
    return MSK_RES_OK;                                                                               \
  }
PUTMAX(putmaxnumvar, maxnumvar, int, t->numvar(), MSK_RES_ERR_MAXNUMVAR)
PUTMAX(putmaxnumcon, maxnumcon, int, t->numcon(), MSK_RES_ERR_MAXNUMCON)
PUTMAX(putmaxnumcone, maxnumcone, int, t->numcone(), MSK_RES_ERR_MAXNUMCONE)
PUTMAX(putmaxnumbarvar, maxnumbarvar, int, t->numbarvar(), MSK_RES_ERR_MAXNUMBARVAR)
PUTMAX(putmaxnumanz, maxnumanz, MSKint64t, numanz(t), MSK_RES_ERR_TOO_SMALL_MAXNUMANZ)
PUTMAX(putmaxnumqnz, maxnumqnz, MSKint64t, numqnz(t), MSK_RES_ERR_MAXNUMQNZ)

MSK_API int MSK_XX_getmaxnumcone(void *task, int *v) { TASK(task); NEED(v); *v = t->maxnumcone; return MSK_RES_OK; }
MSK_API int MSK_XX_getmaxnumqnz64(void *task, MSKint64t *v) { TASK(task); NEED(v); *v = t->maxnumqnz; return MSK_RES_OK; }

/* ---------- linear data ---------- */

/* Sets a_ij for each triplet (the last one wins for a repeated (i,j)); a zero removes the entry. */
MSK_API int MSK_XX_putaijlist64(void *task, MSKint64t num, const int *subi, const int *subj, const double *valij) {
  TASK(task);
  if (num < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: num = %lld is negative", FN, (long long)num);
  if (num > 0) { NEED(subi); NEED(subj); NEED(valij); }
  for (MSKint64t k = 0; k < num; ++k) {
    CHKIDX(subi[k], t->numcon(), "constraint");
    CHKIDX(subj[k], t->numvar(), "variable");
    if (!std::isfinite(valij[k])) return t->error(MSK_RES_ERR_INVALID_AIJ, "%s: a[%d,%d] is not finite", FN, subi[k], subj[k]);
  }
  for (MSKint64t k = 0; k < num; ++k) {
    if (valij[k] == 0.0) t->arow[subi[k]].erase(subj[k]);
    else t->arow[subi[k]][subj[k]] = valij[k];
  }
  growmax(t);
  return MSK_RES_OK;
}

/* Replaces the rows sub[k] by asub/aval[ptrb[k]..ptre[k]); repeated columns in a row add up. */
MSK_API int MSK_XX_putarowlist64(void *task, int num, const int *sub, const MSKint64t *ptrb, const MSKint64t *ptre,
                                 const int *asub, const double *aval) {
  TASK(task);
  if (num < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: num = %d is negative", FN, num);
  if (num > 0) { NEED(sub); NEED(ptrb); NEED(ptre); }
  for (int k = 0; k < num; ++k) {
    CHKIDX(sub[k], t->numcon(), "constraint");
    if (ptrb[k] < 0 || ptre[k] < ptrb[k])
      return t->error(MSK_RES_ERR_INV_APTRE, "%s: row %d has ptrb = %lld, ptre = %lld", FN, sub[k], (long long)ptrb[k], (long long)ptre[k]);
    if (ptre[k] > ptrb[k]) { NEED(asub); NEED(aval); }
    for (MSKint64t e = ptrb[k]; e < ptre[k]; ++e) {
      CHKIDX(asub[e], t->numvar(), "variable");
      if (!std::isfinite(aval[e])) return t->error(MSK_RES_ERR_INVALID_AIJ, "%s: a[%d,%d] is not finite", FN, sub[k], asub[e]);
    }
  }
  for (int k = 0; k < num; ++k) {
    std::map<int, double> row;
    for (MSKint64t e = ptrb[k]; e < ptre[k]; ++e) row[asub[e]] += aval[e];
    for (auto it = row.begin(); it != row.end();) it = (it->second == 0.0) ? row.erase(it) : std::next(it);
    t->arow[sub[k]] = std::move(row);
  }
  growmax(t);
  return MSK_RES_OK;
}

MSK_API int MSK_XX_putclist(void *task, int num, const int *subj, const double *val) {
  TASK(task);
  if (num < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: num = %d is negative", FN, num);
  if (num > 0) { NEED(subj); NEED(val); }
  for (int k = 0; k < num; ++k) {
    CHKIDX(subj[k], t->numvar(), "variable");
    if (std::isnan(val[k])) return t->error(MSK_RES_ERR_NAN_IN_C, "%s: c[%d] is NaN", FN, subj[k]);
  }
  for (int k = 0; k < num; ++k) t->c[subj[k]] = val[k];
  return MSK_RES_OK;
}

MSK_API int MSK_XX_putcfix(void *task, double cfix) {
  TASK(task);
  if (std::isnan(cfix)) return t->error(MSK_RES_ERR_NAN_IN_DOUBLE_DATA, "%s: cfix is NaN", FN);
  t->cfix = cfix;
  return MSK_RES_OK;
}

MSK_API int MSK_XX_putobjsense(void *task, int sense) {
  TASK(task);
  if (sense != SENSE_MINIMIZE && sense != SENSE_MAXIMIZE)
    return t->error(MSK_RES_ERR_INVALID_OBJECTIVE_SENSE, "%s: invalid objective sense %d", FN, sense);
  t->sense = sense;
  return MSK_RES_OK;
}

/* Bounds: the keys and values are stored as given. */
static int putbounds(Task *t, const char *fn, bool var, int num, const int *sub, const int *bk, const double *bl, const double *bu) {
  int n = var ? t->numvar() : t->numcon();
  if (num < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: num = %d is negative", fn, num);
  if (num > 0 && (!sub || !bk || !bl || !bu)) return t->error(MSK_RES_ERR_NULL_POINTER, "%s: a NULL array argument", fn);
  for (int k = 0; k < num; ++k) {
    if (sub[k] < 0 || sub[k] >= n) return badidx(t, fn, var ? "variable" : "constraint", sub[k], n);
    if (!validbk(bk[k]))
      return t->error(var ? MSK_RES_ERR_INV_BKX : MSK_RES_ERR_INV_BKC, "%s: invalid bound key %d for index %d", fn, bk[k], sub[k]);
    if (std::isnan(bl[k])) return t->error(var ? MSK_RES_ERR_NAN_IN_BLX : MSK_RES_ERR_NAN_IN_BLC, "%s: lower bound of %d is NaN", fn, sub[k]);
    if (std::isnan(bu[k])) return t->error(var ? MSK_RES_ERR_NAN_IN_BUX : MSK_RES_ERR_NAN_IN_BUC, "%s: upper bound of %d is NaN", fn, sub[k]);
  }
  std::vector<int> &K = var ? t->bkx : t->bkc;
  std::vector<double> &L = var ? t->blx : t->blc, &U = var ? t->bux : t->buc;
  for (int k = 0; k < num; ++k) { K[sub[k]] = bk[k]; L[sub[k]] = bl[k]; U[sub[k]] = bu[k]; }
  return MSK_RES_OK;
}

MSK_API int MSK_XX_putvarboundlist(void *task, int num, const int *sub, const int *bkx, const double *blx, const double *bux) {
  TASK(task);
  return putbounds(t, FN, true, num, sub, bkx, blx, bux);
}

MSK_API int MSK_XX_putconboundlist(void *task, int num, const int *sub, const int *bkc, const double *blc, const double *buc) {
  TASK(task);
  return putbounds(t, FN, false, num, sub, bkc, blc, buc);
}

MSK_API int MSK_XX_putvartype(void *task, int j, int vartype) {
  TASK(task);
  CHKIDX(j, t->numvar(), "variable");
  if (vartype != VT_CONT && vartype != VT_INT) return t->error(MSK_RES_ERR_INV_VAR_TYPE, "%s: invalid variable type %d", FN, vartype);
  t->vartype[j] = vartype;
  return MSK_RES_OK;
}

MSK_API int MSK_XX_putvartypelist(void *task, int num, const int *subj, const int *vartype) {
  TASK(task);
  if (num < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: num = %d is negative", FN, num);
  if (num > 0) { NEED(subj); NEED(vartype); }
  for (int k = 0; k < num; ++k) {
    CHKIDX(subj[k], t->numvar(), "variable");
    if (vartype[k] != VT_CONT && vartype[k] != VT_INT)
      return t->error(MSK_RES_ERR_INV_VAR_TYPE, "%s: invalid variable type %d", FN, vartype[k]);
  }
  for (int k = 0; k < num; ++k) t->vartype[subj[k]] = vartype[k];
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getvartype(void *task, int j, int *vartype) {
  TASK(task); NEED(vartype);
  CHKIDX(j, t->numvar(), "variable");
  *vartype = t->vartype[j];
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getvartypelist(void *task, int num, const int *subj, int *vartype) {
  TASK(task);
  if (num < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: num = %d is negative", FN, num);
  if (num > 0) NEED(subj);
  for (int k = 0; k < num; ++k) CHKIDX(subj[k], t->numvar(), "variable");
  if (vartype) for (int k = 0; k < num; ++k) vartype[k] = t->vartype[subj[k]];
  return MSK_RES_OK;
}

/* Loads the linear part in one call: the task grows to numcon/numvar if it is smaller, and the
 * first numvar columns of A, c, cfix and the bounds of the first numcon/numvar items are replaced.
 * A is given by columns: column j is asub/aval[aptrb[j]..aptre[j]). */
MSK_API int MSK_XX_inputdata(void *task, int maxnumcon, int maxnumvar, int numcon, int numvar,
                             const double *c, double cfix, const int *aptrb, const int *aptre, const int *asub,
                             const double *aval, const int *bkc, const double *blc, const double *buc,
                             const int *bkx, const double *blx, const double *bux) {
  TASK(task);
  if (numcon < 0 || numvar < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: numcon = %d, numvar = %d", FN, numcon, numvar);
  if (numvar > 0) { NEED(aptrb); NEED(aptre); NEED(bkx); NEED(blx); NEED(bux); }
  if (numcon > 0) { NEED(bkc); NEED(blc); NEED(buc); }
  if (std::isnan(cfix)) return t->error(MSK_RES_ERR_NAN_IN_DOUBLE_DATA, "%s: cfix is NaN", FN);
  for (int j = 0; j < numvar; ++j) {
    if (aptrb[j] < 0 || aptre[j] < aptrb[j])
      return t->error(MSK_RES_ERR_INV_APTRE, "%s: column %d has aptrb = %d, aptre = %d", FN, j, aptrb[j], aptre[j]);
    if (aptre[j] > aptrb[j]) { NEED(asub); NEED(aval); }
    for (int e = aptrb[j]; e < aptre[j]; ++e) {
      CHKIDX(asub[e], numcon, "constraint");
      if (!std::isfinite(aval[e])) return t->error(MSK_RES_ERR_INVALID_AIJ, "%s: a[%d,%d] is not finite", FN, asub[e], j);
    }
    if (c && std::isnan(c[j])) return t->error(MSK_RES_ERR_NAN_IN_C, "%s: c[%d] is NaN", FN, j);
    if (!validbk(bkx[j])) return t->error(MSK_RES_ERR_INV_BKX, "%s: invalid bound key %d for variable %d", FN, bkx[j], j);
    if (std::isnan(blx[j]) || std::isnan(bux[j])) return t->error(MSK_RES_ERR_NAN_IN_BLX, "%s: a bound of variable %d is NaN", FN, j);
  }
  for (int i = 0; i < numcon; ++i) {
    if (!validbk(bkc[i])) return t->error(MSK_RES_ERR_INV_BKC, "%s: invalid bound key %d for constraint %d", FN, bkc[i], i);
    if (std::isnan(blc[i]) || std::isnan(buc[i])) return t->error(MSK_RES_ERR_NAN_IN_BLC, "%s: a bound of constraint %d is NaN", FN, i);
  }
  if (t->numvar() < numvar) MSK_XX_appendvars(t, numvar - t->numvar());
  if (t->numcon() < numcon) MSK_XX_appendcons(t, numcon - t->numcon());
  for (auto &row : t->arow)
    for (auto it = row.begin(); it != row.end();) it = (it->first < numvar) ? row.erase(it) : std::next(it);
  for (int j = 0; j < numvar; ++j) {
    for (int e = aptrb[j]; e < aptre[j]; ++e)
      if (aval[e] != 0.0) t->arow[asub[e]][j] += aval[e];
    t->c[j] = c ? c[j] : 0.0;
    t->bkx[j] = bkx[j]; t->blx[j] = blx[j]; t->bux[j] = bux[j];
  }
  for (int i = 0; i < numcon; ++i) { t->bkc[i] = bkc[i]; t->blc[i] = blc[i]; t->buc[i] = buc[i]; }
  t->cfix = cfix;
  t->maxnumcon = std::max(t->maxnumcon, maxnumcon);
  t->maxnumvar = std::max(t->maxnumvar, maxnumvar);
  growmax(t);
  return MSK_RES_OK;
}

/* Removes variables; every later variable moves down, and everything that refers to variables
 * (c, bounds, types, names, A, cone members, quadratic terms, solution values) moves with it.
 * A variable that is a member of a cone cannot be removed. */
MSK_API int MSK_XX_removevars(void *task, int num, const int *subset) {
  TASK(task);
  if (num < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: num = %d is negative", FN, num);
  if (num == 0) return MSK_RES_OK;
  NEED(subset);
  int n = t->numvar();
  std::vector<char> gone(n, 0);
  for (int k = 0; k < num; ++k) { CHKIDX(subset[k], n, "variable"); gone[subset[k]] = 1; }
  for (int k = 0; k < t->numcone(); ++k)
    for (int j : t->cones[k].sub)
      if (gone[j]) return t->error(MSK_RES_ERR_REMOVE_CONE_VARIABLE, "%s: variable %d is a member of cone %d", FN, j, k);
  std::vector<int> nw(n, -1);
  int m = 0;
  for (int j = 0; j < n; ++j) if (!gone[j]) nw[j] = m++;
  auto squeeze = [&](auto &v) {
    if ((int)v.size() != n) return;
    size_t p = 0;
    for (int j = 0; j < n; ++j) if (!gone[j]) v[p++] = v[j];
    v.resize(p);
  };
  squeeze(t->c); squeeze(t->bkx); squeeze(t->blx); squeeze(t->bux); squeeze(t->vartype); squeeze(t->varname);
  for (auto &s : t->sol) { squeeze(s.skx); squeeze(s.xx); squeeze(s.slx); squeeze(s.sux); squeeze(s.snx); }
  for (auto &row : t->arow) {
    std::map<int, double> r;
    for (auto &e : row) if (!gone[e.first]) r[nw[e.first]] = e.second;
    row = std::move(r);
  }
  for (auto &k : t->cones) for (int &j : k.sub) j = nw[j];
  auto remapq = [&](std::map<IJ, double> &q) {
    std::map<IJ, double> r;
    for (auto &e : q) if (!gone[e.first.first] && !gone[e.first.second]) r[IJ(nw[e.first.first], nw[e.first.second])] = e.second;
    q = std::move(r);
  };
  remapq(t->qobj);
  for (auto &q : t->qcon) remapq(q.second);
  resync(t);
  return MSK_RES_OK;
}

/* ---------- cones ---------- */

static int checkcone(Task *t, const char *fn, int ct, double par, int nummem, const int *sub) {
  if (ct < CT_QUAD || ct > CT_ZERO) return t->error(MSK_RES_ERR_INV_CONE_TYPE, "%s: invalid cone type %d", fn, ct);
  if (nummem < 0) return t->error(MSK_RES_ERR_CONE_SIZE, "%s: negative number of members %d", fn, nummem);
  int least = (ct == CT_QUAD) ? 1 : (ct == CT_RQUAD || ct == CT_PPOW || ct == CT_DPOW) ? 2 : 0;
  if ((ct == CT_PEXP || ct == CT_DEXP) ? nummem != 3 : nummem < least)
    return t->error(MSK_RES_ERR_CONE_SIZE, "%s: a cone of type %d cannot have %d members", fn, ct, nummem);
  if ((ct == CT_PPOW || ct == CT_DPOW) && !(par > 0.0 && par < 1.0))
    return t->error(MSK_RES_ERR_CONE_PARAMETER, "%s: power cone parameter %g is not in (0,1)", fn, par);
  std::set<int> seen;
  for (int k = 0; k < nummem; ++k) {
    if (sub[k] < 0 || sub[k] >= t->numvar()) return badidx(t, fn, "variable", sub[k], t->numvar());
    if (!seen.insert(sub[k]).second) return t->error(MSK_RES_ERR_CONE_REP_VAR, "%s: variable %d is repeated in the cone", fn, sub[k]);
  }
  return MSK_RES_OK;
}

/* Appends one cone with the nummem consecutive members j, j+1, ... */
MSK_API int MSK_XX_appendconeseq(void *task, int ct, double conepar, int nummem, int j) {
  TASK(task);
  std::vector<int> sub;
  for (int k = 0; k < nummem; ++k) sub.push_back(j + k);
  TRY(checkcone(t, FN, ct, conepar, nummem, sub.data()));
  Cone c; c.type = ct; c.par = conepar; c.sub = sub;
  t->cones.push_back(c); t->conename.emplace_back();
  growmax(t); resync(t);
  return MSK_RES_OK;
}

MSK_API int MSK_XX_putcone(void *task, int k, int ct, double conepar, int nummem, const int *submem) {
  TASK(task);
  CHKIDX(k, t->numcone(), "cone");
  if (nummem > 0) NEED(submem);
  TRY(checkcone(t, FN, ct, conepar, nummem, submem));
  Cone &c = t->cones[k];
  c.type = ct; c.par = conepar; c.sub.assign(submem, submem + std::max(nummem, 0));
  return MSK_RES_OK;
}

/* ---------- quadratic terms (lower triangle; repeated entries add up) ---------- */

static int checkq(Task *t, const char *fn, bool obj, int num, const int *subi, const int *subj, const double *val) {
  if (num < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: num = %d is negative", fn, num);
  if (num > 0 && (!subi || !subj || !val)) return t->error(MSK_RES_ERR_NULL_POINTER, "%s: a NULL array argument", fn);
  int n = t->numvar();
  for (int k = 0; k < num; ++k) {
    if (subi[k] < 0 || subi[k] >= n)
      return t->error(obj ? MSK_RES_ERR_INV_QOBJ_SUBI : MSK_RES_ERR_INV_QCON_SUBI, "%s: row index %d is out of range [0,%d)", fn, subi[k], n);
    if (subj[k] < 0 || subj[k] >= n)
      return t->error(obj ? MSK_RES_ERR_INV_QOBJ_SUBJ : MSK_RES_ERR_INV_QCON_SUBJ, "%s: column index %d is out of range [0,%d)", fn, subj[k], n);
    if (subi[k] < subj[k])
      return t->error(obj ? MSK_RES_ERR_QOBJ_UPPER_TRIANGLE : MSK_RES_ERR_QCON_UPPER_TRIANGLE,
                      "%s: entry (%d,%d) is in the upper triangle", fn, subi[k], subj[k]);
    if (!std::isfinite(val[k]))
      return t->error(obj ? MSK_RES_ERR_INV_QOBJ_VAL : MSK_RES_ERR_INV_QCON_VAL, "%s: value of (%d,%d) is not finite", fn, subi[k], subj[k]);
  }
  return MSK_RES_OK;
}

static void setq(std::map<IJ, double> &q, int num, const int *subi, const int *subj, const double *val) {
  q.clear();
  for (int k = 0; k < num; ++k) q[IJ(subi[k], subj[k])] += val[k];
}

MSK_API int MSK_XX_putqobj(void *task, int num, const int *subi, const int *subj, const double *val) {
  TASK(task);
  TRY(checkq(t, FN, true, num, subi, subj, val));
  setq(t->qobj, num, subi, subj, val);
  growmax(t);
  return MSK_RES_OK;
}

MSK_API int MSK_XX_putqobjij(void *task, int i, int j, double v) {
  TASK(task);
  TRY(checkq(t, FN, true, 1, &i, &j, &v));
  t->qobj[IJ(i, j)] = v;
  growmax(t);
  return MSK_RES_OK;
}

/* Replaces the quadratic terms of all constraints. */
MSK_API int MSK_XX_putqcon(void *task, int num, const int *subk, const int *subi, const int *subj, const double *val) {
  TASK(task);
  TRY(checkq(t, FN, false, num, subi, subj, val));
  if (num > 0) NEED(subk);
  for (int e = 0; e < num; ++e)
    if (subk[e] < 0 || subk[e] >= t->numcon())
      return t->error(MSK_RES_ERR_INV_QCON_SUBK, "%s: constraint index %d is out of range [0,%d)", FN, subk[e], t->numcon());
  t->qcon.clear();
  for (int e = 0; e < num; ++e) t->qcon[subk[e]][IJ(subi[e], subj[e])] += val[e];
  growmax(t);
  return MSK_RES_OK;
}

/* Replaces the quadratic terms of constraint k. */
MSK_API int MSK_XX_putqconk(void *task, int k, int num, const int *subi, const int *subj, const double *val) {
  TASK(task);
  if (k < 0 || k >= t->numcon())
    return t->error(MSK_RES_ERR_INV_QCON_SUBK, "%s: constraint index %d is out of range [0,%d)", FN, k, t->numcon());
  TRY(checkq(t, FN, false, num, subi, subj, val));
  if (num == 0) t->qcon.erase(k);
  else setq(t->qcon[k], num, subi, subj, val);
  growmax(t);
  return MSK_RES_OK;
}

/* ---------- names ---------- */

static int putname(Task *t, const char *fn, std::vector<std::string> &v, const char *what, int i, const char *name) {
  if (i < 0 || i >= (int)v.size()) return badidx(t, fn, what, i, (long long)v.size());
  if (!name) return t->error(MSK_RES_ERR_NAME_IS_NULL, "%s: the name is NULL", fn);
  v[i] = name;
  return MSK_RES_OK;
}
MSK_API int MSK_XX_putvarname(void *task, int j, const char *name) { TASK(task); return putname(t, FN, t->varname, "variable", j, name); }
MSK_API int MSK_XX_putconname(void *task, int i, const char *name) { TASK(task); return putname(t, FN, t->conname, "constraint", i, name); }
MSK_API int MSK_XX_putconename(void *task, int k, const char *name) { TASK(task); return putname(t, FN, t->conename, "cone", k, name); }
MSK_API int MSK_XX_putbarvarname(void *task, int j, const char *name) { TASK(task); return putname(t, FN, t->barvarname, "barvar", j, name); }

MSK_API int MSK_XX_putobjname(void *task, const char *name) {
  TASK(task);
  if (!name) return t->error(MSK_RES_ERR_NAME_IS_NULL, "%s: the name is NULL", FN);
  t->objname = name;
  return MSK_RES_OK;
}
MSK_API int MSK_XX_puttaskname(void *task, const char *name) {
  TASK(task);
  if (!name) return t->error(MSK_RES_ERR_NAME_IS_NULL, "%s: the name is NULL", FN);
  t->taskname = name;
  return MSK_RES_OK;
}
MSK_API int MSK_XX_gettasknamelen(void *task, int *len) { TASK(task); NEED(len); *len = (int)t->taskname.size(); return MSK_RES_OK; }
MSK_API int MSK_XX_gettaskname(void *task, int size, char *name) {
  TASK(task);
  if (name && size > 0 && size <= (int)t->taskname.size())
    return t->error(MSK_RES_ERR_MAX_LEN_IS_TOO_SMALL, "%s: a buffer of %d bytes cannot hold the name of %d bytes", FN, size, (int)t->taskname.size());
  copyout(t->taskname, size, name);
  return MSK_RES_OK;
}

/* Generates names from a format with the placeholders %0, %1, ... (one per dimension of dims):
 * element e of sub gets the multi-index of the linear position sp[e] (e when sp is NULL), taken
 * row-major in dims. dims[0] bounds nothing when it is 0 or less. */
static int gennames(Task *t, const char *fn, std::vector<std::string> &names, const char *what, int num, const int *sub,
                    const char *fmt, int ndims, const int *dims, const MSKint64t *sp) {
  if (num < 0 || ndims < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: num = %d, ndims = %d", fn, num, ndims);
  if (!fmt) return t->error(MSK_RES_ERR_NULL_POINTER, "%s: the format is NULL", fn);
  if (num > 0 && !sub) return t->error(MSK_RES_ERR_NULL_POINTER, "%s: argument 'sub' is NULL", fn);
  if (ndims > 0 && !dims) return t->error(MSK_RES_ERR_NULL_POINTER, "%s: argument 'dims' is NULL", fn);
  /* parse the format into literal pieces and placeholders (-1 marks a literal) */
  std::vector<std::pair<int, std::string>> parts;
  for (const char *p = fmt; *p;) {
    if (*p == '%' && p[1] >= '0' && p[1] <= '9') {
      long d = strtol(p + 1, (char **)&p, 10);
      if (d >= ndims) return t->error(MSK_RES_ERR_FORMAT_STRING, "%s: placeholder %%%ld in \"%s\" but only %d dimensions", fn, d, fmt, ndims);
      parts.emplace_back((int)d, std::string());
    } else {
      if (parts.empty() || parts.back().first != -1) parts.emplace_back(-1, std::string());
      parts.back().second += *p++;
    }
  }
  for (int d = 1; d < ndims; ++d)
    if (dims[d] <= 0) return t->error(MSK_RES_ERR_ARGUMENT_DIMENSION, "%s: dimension %d is %d", fn, d, dims[d]);
  std::vector<std::string> out(num);
  std::vector<long long> idx(ndims);
  for (int e = 0; e < num; ++e) {
    if (sub[e] < 0 || sub[e] >= (int)names.size()) return badidx(t, fn, what, sub[e], (long long)names.size());
    long long pos = sp ? sp[e] : e;
    if (pos < 0) return t->error(MSK_RES_ERR_INDEX_IS_TOO_SMALL, "%s: position %lld is negative", fn, pos);
    for (int d = ndims - 1; d >= 1; --d) { idx[d] = pos % dims[d]; pos /= dims[d]; }
    if (ndims > 0) {
      if (dims[0] > 0 && pos >= dims[0])
        return t->error(MSK_RES_ERR_INDEX_IS_TOO_LARGE, "%s: position %lld is outside the shape", fn, sp ? (long long)sp[e] : (long long)e);
      idx[0] = pos;
    }
    for (auto &pt : parts) out[e] += pt.first < 0 ? pt.second : std::to_string(idx[pt.first]);
  }
  for (int e = 0; e < num; ++e) names[sub[e]] = out[e];
  return MSK_RES_OK;
}

MSK_API int MSK_XX_generatevarnames(void *task, int num, const int *subj, const char *fmt, int ndims, const int *dims, const MSKint64t *sp) {
  TASK(task); return gennames(t, FN, t->varname, "variable", num, subj, fmt, ndims, dims, sp);
}
MSK_API int MSK_XX_generateconnames(void *task, int num, const int *subi, const char *fmt, int ndims, const int *dims, const MSKint64t *sp) {
  TASK(task); return gennames(t, FN, t->conname, "constraint", num, subi, fmt, ndims, dims, sp);
}
MSK_API int MSK_XX_generateconenames(void *task, int num, const int *subk, const char *fmt, int ndims, const int *dims, const MSKint64t *sp) {
  TASK(task); return gennames(t, FN, t->conename, "cone", num, subk, fmt, ndims, dims, sp);
}

/* ---------- symmetric matrices and the semidefinite data ---------- */

/* Appends num sparse symmetric matrices (lower triangle; repeated entries add up). */
MSK_API int MSK_XX_appendsparsesymmatlist(void *task, int num, const int *dims, const MSKint64t *nz, const int *subi,
                                          const int *subj, const double *valij, MSKint64t *idx) {
  TASK(task);
  if (num < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: num = %d is negative", FN, num);
  if (num > 0) { NEED(dims); NEED(nz); NEED(idx); }
  MSKint64t off = 0;
  for (int k = 0; k < num; ++k) {
    if (dims[k] < 1) return t->error(MSK_RES_ERR_INVALID_SYM_MAT_DIM, "%s: matrix %d has dimension %d", FN, k, dims[k]);
    if (nz[k] < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: matrix %d has nz = %lld", FN, k, (long long)nz[k]);
    if (nz[k] > 0) { NEED(subi); NEED(subj); NEED(valij); }
    for (MSKint64t e = off; e < off + nz[k]; ++e) {
      if (subi[e] < 0 || subi[e] >= dims[k])
        return t->error(MSK_RES_ERR_SYM_MAT_INVALID_ROW_INDEX, "%s: row index %d of matrix %d is out of range [0,%d)", FN, subi[e], k, dims[k]);
      if (subj[e] < 0 || subj[e] >= dims[k])
        return t->error(MSK_RES_ERR_SYM_MAT_INVALID_COL_INDEX, "%s: column index %d of matrix %d is out of range [0,%d)", FN, subj[e], k, dims[k]);
      if (subi[e] < subj[e])
        return t->error(MSK_RES_ERR_SYM_MAT_NOT_LOWER_TRINGULAR, "%s: entry (%d,%d) of matrix %d is above the diagonal", FN, subi[e], subj[e], k);
      if (!std::isfinite(valij[e]))
        return t->error(MSK_RES_ERR_SYM_MAT_INVALID_VALUE, "%s: entry (%d,%d) of matrix %d is not finite", FN, subi[e], subj[e], k);
    }
    off += nz[k];
  }
  off = 0;
  for (int k = 0; k < num; ++k) {
    std::map<IJ, double> m;   /* ordered by (column, row) */
    for (MSKint64t e = off; e < off + nz[k]; ++e) m[IJ(subj[e], subi[e])] += valij[e];
    off += nz[k];
    SymMat s; s.dim = dims[k];
    for (auto &e : m) { s.subi.push_back(e.first.second); s.subj.push_back(e.first.first); s.val.push_back(e.second); }
    idx[k] = (MSKint64t)t->symmat.size();
    t->symmat.push_back(std::move(s));
  }
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getnumsymmat(void *task, MSKint64t *num) { TASK(task); NEED(num); *num = (MSKint64t)t->symmat.size(); return MSK_RES_OK; }

MSK_API int MSK_XX_getsymmatinfo(void *task, MSKint64t idx, int *dim, MSKint64t *nz, int *type) {
  TASK(task);
  CHKIDX(idx, (MSKint64t)t->symmat.size(), "symmetric matrix");
  const SymMat &s = t->symmat[idx];
  if (dim) *dim = s.dim;
  if (nz) *nz = (MSKint64t)s.val.size();
  if (type) *type = 0; /* symmattype.sparse */
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getsparsesymmat(void *task, MSKint64t idx, MSKint64t maxlen, int *subi, int *subj, double *valij) {
  TASK(task);
  CHKIDX(idx, (MSKint64t)t->symmat.size(), "symmetric matrix");
  const SymMat &s = t->symmat[idx];
  MSKint64t nz = (MSKint64t)s.val.size();
  if (maxlen < nz) return t->error(MSK_RES_ERR_API_ARRAY_TOO_SMALL, "%s: maxlen %lld is less than %lld", FN, (long long)maxlen, (long long)nz);
  for (MSKint64t e = 0; e < nz; ++e) {
    if (subi) subi[e] = s.subi[e];
    if (subj) subj[e] = s.subj[e];
    if (valij) valij[e] = s.val[e];
  }
  return MSK_RES_OK;
}

/* Checks one weighted sum of symmetric matrices for barvar j. */
static int checkterm(Task *t, const char *fn, int j, MSKint64t b, MSKint64t e, const MSKint64t *mat, const double *w) {
  if (b < 0 || e < b) return t->error(MSK_RES_ERR_INV_APTRE, "%s: invalid range [%lld,%lld) of matrix terms", fn, (long long)b, (long long)e);
  if (e > b && (!mat || !w)) return t->error(MSK_RES_ERR_NULL_POINTER, "%s: matidx or weights is NULL", fn);
  for (MSKint64t k = b; k < e; ++k) {
    if (mat[k] < 0 || mat[k] >= (MSKint64t)t->symmat.size()) return badidx(t, fn, "symmetric matrix", mat[k], (long long)t->symmat.size());
    if (t->symmat[mat[k]].dim != t->barvardim[j])
      return t->error(MSK_RES_ERR_SYM_MAT_INVALID, "%s: matrix %lld has dimension %d but barvar %d has dimension %d", fn,
                      (long long)mat[k], t->symmat[mat[k]].dim, j, t->barvardim[j]);
    if (!std::isfinite(w[k])) return t->error(MSK_RES_ERR_NAN_IN_DOUBLE_DATA, "%s: weight %lld is not finite", fn, (long long)k);
  }
  return MSK_RES_OK;
}

/* Sets Abar_ij = sum_k weights[k] * symmat[matidx[k]], k in [alphaptrb, alphaptre); an empty sum removes it. */
MSK_API int MSK_XX_putbaraijlist(void *task, int num, const int *subi, const int *subj, const MSKint64t *alphaptrb,
                                 const MSKint64t *alphaptre, const MSKint64t *matidx, const double *weights) {
  TASK(task);
  if (num < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: num = %d is negative", FN, num);
  if (num > 0) { NEED(subi); NEED(subj); NEED(alphaptrb); NEED(alphaptre); }
  for (int k = 0; k < num; ++k) {
    CHKIDX(subi[k], t->numcon(), "constraint");
    CHKIDX(subj[k], t->numbarvar(), "barvar");
    TRY(checkterm(t, FN, subj[k], alphaptrb[k], alphaptre[k], matidx, weights));
  }
  for (int k = 0; k < num; ++k) {
    IJ key(subi[k], subj[k]);
    if (alphaptre[k] == alphaptrb[k]) { t->bara.erase(key); continue; }
    BarTerm b;
    b.mat.assign(matidx + alphaptrb[k], matidx + alphaptre[k]);
    b.w.assign(weights + alphaptrb[k], weights + alphaptre[k]);
    t->bara[key] = std::move(b);
  }
  return MSK_RES_OK;
}

/* Replaces the semidefinite part of the rows subi[k]: entry e in [ptrb[k], ptre[k]) is barvar
 * subj[e] with the nummat[e] terms that start at sum(nummat[0..e)) in matidx/weights. */
MSK_API int MSK_XX_putbararowlist(void *task, int num, const int *subi, const MSKint64t *ptrb, const MSKint64t *ptre,
                                  const int *subj, const MSKint64t *nummat, const MSKint64t *matidx, const double *weights) {
  TASK(task);
  if (num < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: num = %d is negative", FN, num);
  if (num > 0) { NEED(subi); NEED(ptrb); NEED(ptre); }
  MSKint64t len = 0;
  for (int k = 0; k < num; ++k) {
    CHKIDX(subi[k], t->numcon(), "constraint");
    if (ptrb[k] < 0 || ptre[k] < ptrb[k])
      return t->error(MSK_RES_ERR_INV_APTRE, "%s: row %d has ptrb = %lld, ptre = %lld", FN, subi[k], (long long)ptrb[k], (long long)ptre[k]);
    len = std::max(len, ptre[k]);
  }
  if (len > 0) { NEED(subj); NEED(nummat); }
  std::vector<MSKint64t> start(len + 1, 0);
  for (MSKint64t e = 0; e < len; ++e) {
    if (nummat[e] < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: nummat[%lld] is negative", FN, (long long)e);
    start[e + 1] = start[e] + nummat[e];
  }
  for (int k = 0; k < num; ++k)
    for (MSKint64t e = ptrb[k]; e < ptre[k]; ++e) {
      CHKIDX(subj[e], t->numbarvar(), "barvar");
      TRY(checkterm(t, FN, subj[e], start[e], start[e + 1], matidx, weights));
    }
  for (int k = 0; k < num; ++k) {
    int i = subi[k];
    for (auto it = t->bara.lower_bound(IJ(i, INT_MIN)); it != t->bara.end() && it->first.first == i;) it = t->bara.erase(it);
  }
  for (int k = 0; k < num; ++k)
    for (MSKint64t e = ptrb[k]; e < ptre[k]; ++e) {
      if (nummat[e] == 0) continue;
      BarTerm &b = t->bara[IJ(subi[k], subj[e])];
      b.mat.insert(b.mat.end(), matidx + start[e], matidx + start[e + 1]);
      b.w.insert(b.w.end(), weights + start[e], weights + start[e + 1]);
    }
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getnumbaranz(void *task, MSKint64t *nz) { TASK(task); NEED(nz); *nz = (MSKint64t)t->bara.size(); return MSK_RES_OK; }
MSK_API int MSK_XX_getnumbarcnz(void *task, MSKint64t *nz) { TASK(task); NEED(nz); *nz = (MSKint64t)t->barc.size(); return MSK_RES_OK; }

/* The "idx" of a nonzero of Abar (Cbar) is its position in the (i,j)- (j-) ordered list of them. */
MSK_API int MSK_XX_getbarasparsity(void *task, MSKint64t maxnumnz, MSKint64t *numnz, MSKint64t *idxij) {
  TASK(task); NEED(numnz);
  MSKint64t n = (MSKint64t)t->bara.size();
  if (maxnumnz < n) return t->error(MSK_RES_ERR_API_ARRAY_TOO_SMALL, "%s: maxnumnz %lld is less than %lld", FN, (long long)maxnumnz, (long long)n);
  *numnz = n;
  if (idxij) for (MSKint64t k = 0; k < n; ++k) idxij[k] = k;
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getbarcsparsity(void *task, MSKint64t maxnumnz, MSKint64t *numnz, MSKint64t *idxj) {
  TASK(task); NEED(numnz);
  MSKint64t n = (MSKint64t)t->barc.size();
  if (maxnumnz < n) return t->error(MSK_RES_ERR_API_ARRAY_TOO_SMALL, "%s: maxnumnz %lld is less than %lld", FN, (long long)maxnumnz, (long long)n);
  *numnz = n;
  if (idxj) for (MSKint64t k = 0; k < n; ++k) idxj[k] = k;
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getbaraidxinfo(void *task, MSKint64t idx, MSKint64t *num) {
  TASK(task); NEED(num);
  CHKIDX(idx, (MSKint64t)t->bara.size(), "barA element");
  *num = (MSKint64t)std::next(t->bara.begin(), idx)->second.mat.size();
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getbaraidxij(void *task, MSKint64t idx, int *i, int *j) {
  TASK(task);
  CHKIDX(idx, (MSKint64t)t->bara.size(), "barA element");
  auto it = std::next(t->bara.begin(), idx);
  if (i) *i = it->first.first;
  if (j) *j = it->first.second;
  return MSK_RES_OK;
}

static int termout(Task *t, const char *fn, const BarTerm &b, MSKint64t maxnum, MSKint64t *num, MSKint64t *sub, double *w) {
  MSKint64t n = (MSKint64t)b.mat.size();
  if (maxnum < n) return t->error(MSK_RES_ERR_API_ARRAY_TOO_SMALL, "%s: maxnum %lld is less than %lld", fn, (long long)maxnum, (long long)n);
  if (num) *num = n;
  for (MSKint64t k = 0; k < n; ++k) { if (sub) sub[k] = b.mat[k]; if (w) w[k] = b.w[k]; }
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getbaraidx(void *task, MSKint64t idx, MSKint64t maxnum, int *i, int *j, MSKint64t *num, MSKint64t *sub, double *weights) {
  TASK(task);
  CHKIDX(idx, (MSKint64t)t->bara.size(), "barA element");
  auto it = std::next(t->bara.begin(), idx);
  TRY(termout(t, FN, it->second, maxnum, num, sub, weights));
  if (i) *i = it->first.first;
  if (j) *j = it->first.second;
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getbarcidxinfo(void *task, MSKint64t idx, MSKint64t *num) {
  TASK(task); NEED(num);
  CHKIDX(idx, (MSKint64t)t->barc.size(), "barC element");
  *num = (MSKint64t)std::next(t->barc.begin(), idx)->second.mat.size();
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getbarcidxj(void *task, MSKint64t idx, int *j) {
  TASK(task); NEED(j);
  CHKIDX(idx, (MSKint64t)t->barc.size(), "barC element");
  *j = std::next(t->barc.begin(), idx)->first;
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getbarcidx(void *task, MSKint64t idx, MSKint64t maxnum, int *j, MSKint64t *num, MSKint64t *sub, double *weights) {
  TASK(task);
  CHKIDX(idx, (MSKint64t)t->barc.size(), "barC element");
  auto it = std::next(t->barc.begin(), idx);
  TRY(termout(t, FN, it->second, maxnum, num, sub, weights));
  if (j) *j = it->first;
  return MSK_RES_OK;
}

/* Block triplets. A call sets the whole block of every (i,j) (resp. j) that it names: earlier
 * triplets of those blocks are dropped; within a call repeated (k,l) add up. (k,l) and (l,k) are
 * the same entry of the symmetric block and are stored as the lower one. */
static int checkblk(Task *t, const char *fn, MSKint64t num, int j, int k, int l, double v) {
  (void)num;
  if (j < 0 || j >= t->numbarvar()) return badidx(t, fn, "barvar", j, t->numbarvar());
  if (k < 0 || k >= t->barvardim[j]) return badidx(t, fn, "block row", k, t->barvardim[j]);
  if (l < 0 || l >= t->barvardim[j]) return badidx(t, fn, "block column", l, t->barvardim[j]);
  if (!std::isfinite(v)) return t->error(MSK_RES_ERR_NAN_IN_DOUBLE_DATA, "%s: value of (%d,%d) in barvar %d is not finite", fn, k, l, j);
  return MSK_RES_OK;
}
static IJ lower(int k, int l) { return k >= l ? IJ(k, l) : IJ(l, k); }

MSK_API int MSK_XX_putbarablocktriplet(void *task, MSKint64t num, const int *subi, const int *subj, const int *subk,
                                       const int *subl, const double *val) {
  TASK(task);
  if (num < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: num = %lld is negative", FN, (long long)num);
  if (num > 0) { NEED(subi); NEED(subj); NEED(subk); NEED(subl); NEED(val); }
  for (MSKint64t e = 0; e < num; ++e) {
    CHKIDX(subi[e], t->numcon(), "constraint");
    TRY(checkblk(t, FN, num, subj[e], subk[e], subl[e], val[e]));
  }
  for (MSKint64t e = 0; e < num; ++e) t->barablk.erase(IJ(subi[e], subj[e]));
  for (MSKint64t e = 0; e < num; ++e) t->barablk[IJ(subi[e], subj[e])][lower(subk[e], subl[e])] += val[e];
  return MSK_RES_OK;
}

MSK_API int MSK_XX_putbarcblocktriplet(void *task, MSKint64t num, const int *subj, const int *subk, const int *subl, const double *val) {
  TASK(task);
  if (num < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "%s: num = %lld is negative", FN, (long long)num);
  if (num > 0) { NEED(subj); NEED(subk); NEED(subl); NEED(val); }
  for (MSKint64t e = 0; e < num; ++e) TRY(checkblk(t, FN, num, subj[e], subk[e], subl[e], val[e]));
  for (MSKint64t e = 0; e < num; ++e) t->barcblk.erase(subj[e]);
  for (MSKint64t e = 0; e < num; ++e) t->barcblk[subj[e]][lower(subk[e], subl[e])] += val[e];
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getnumbarablocktriplets(void *task, MSKint64t *num) {
  TASK(task); NEED(num);
  MSKint64t n = 0;
  for (auto &b : t->barablk) n += (MSKint64t)b.second.size();
  *num = n;
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getnumbarcblocktriplets(void *task, MSKint64t *num) {
  TASK(task); NEED(num);
  MSKint64t n = 0;
  for (auto &b : t->barcblk) n += (MSKint64t)b.second.size();
  *num = n;
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getbarablocktriplet(void *task, MSKint64t maxnum, MSKint64t *num, int *subi, int *subj, int *subk, int *subl, double *val) {
  TASK(task); NEED(num);
  MSKint64t n = 0;
  for (auto &b : t->barablk) n += (MSKint64t)b.second.size();
  if (maxnum < n) return t->error(MSK_RES_ERR_API_ARRAY_TOO_SMALL, "%s: maxnum %lld is less than %lld", FN, (long long)maxnum, (long long)n);
  MSKint64t e = 0;
  for (auto &b : t->barablk)
    for (auto &x : b.second) {
      if (subi) subi[e] = b.first.first;
      if (subj) subj[e] = b.first.second;
      if (subk) subk[e] = x.first.first;
      if (subl) subl[e] = x.first.second;
      if (val) val[e] = x.second;
      ++e;
    }
  *num = n;
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getbarcblocktriplet(void *task, MSKint64t maxnum, MSKint64t *num, int *subj, int *subk, int *subl, double *val) {
  TASK(task); NEED(num);
  MSKint64t n = 0;
  for (auto &b : t->barcblk) n += (MSKint64t)b.second.size();
  if (maxnum < n) return t->error(MSK_RES_ERR_API_ARRAY_TOO_SMALL, "%s: maxnum %lld is less than %lld", FN, (long long)maxnum, (long long)n);
  MSKint64t e = 0;
  for (auto &b : t->barcblk)
    for (auto &x : b.second) {
      if (subj) subj[e] = b.first;
      if (subk) subk[e] = x.first.first;
      if (subl) subl[e] = x.first.second;
      if (val) val[e] = x.second;
      ++e;
    }
  *num = n;
  return MSK_RES_OK;
}

/* ---------- info items ---------- */

MSK_API int MSK_XX_getdouinf(void *task, int which, double *v) {
  TASK(task); NEED(v);
  if (which < 0 || which >= NUM_DINF) return t->error(MSK_RES_ERR_INF_DOU_INDEX, "%s: invalid double information item %d", FN, which);
  *v = t->dinf[which];
  return MSK_RES_OK;
}
MSK_API int MSK_XX_getintinf(void *task, int which, int *v) {
  TASK(task); NEED(v);
  if (which < 0 || which >= NUM_IINF) return t->error(MSK_RES_ERR_INF_INT_INDEX, "%s: invalid integer information item %d", FN, which);
  *v = t->iinf[which];
  return MSK_RES_OK;
}
MSK_API int MSK_XX_getlintinf(void *task, int which, MSKint64t *v) {
  TASK(task); NEED(v);
  if (which < 0 || which >= NUM_LIINF) return t->error(MSK_RES_ERR_INF_LINT_INDEX, "%s: invalid long integer information item %d", FN, which);
  *v = t->liinf[which];
  return MSK_RES_OK;
}

/* ---------- parameters ---------- */

static int findname(const char *const *names, int n, const char *name) {
  for (int k = 0; k < n; ++k) if (strcmp(names[k], name) == 0) return k;
  return -1;
}

MSK_API int MSK_XX_putintparam(void *task, int param, int v) {
  TASK(task);
  if (param < 0 || param >= num_ipar) return t->error(MSK_RES_ERR_PARAM_INDEX, "%s: invalid integer parameter %d", FN, param);
  t->ipar[param] = v;
  return MSK_RES_OK;
}
MSK_API int MSK_XX_putdouparam(void *task, int param, double v) {
  TASK(task);
  if (param < 0 || param >= num_dpar) return t->error(MSK_RES_ERR_PARAM_INDEX, "%s: invalid double parameter %d", FN, param);
  if (std::isnan(v)) return t->error(MSK_RES_ERR_PARAM_VALUE_STR, "%s: the value of %s is NaN", FN, dpar_names[param]);
  t->dpar[param] = v;
  return MSK_RES_OK;
}
MSK_API int MSK_XX_putstrparam(void *task, int param, const char *v) {
  TASK(task);
  if (param < 0 || param >= num_spar) return t->error(MSK_RES_ERR_PARAM_INDEX, "%s: invalid string parameter %d", FN, param);
  NEED(v);
  t->spar[param] = v;
  return MSK_RES_OK;
}

/* By name: an integer value may also go to a double parameter; a double value goes to an integer
 * parameter only when it is a whole number (Fusion's SetSolverParam(name, double) sends those). */
MSK_API int MSK_XX_putnaintparam(void *task, const char *name, int v) {
  TASK(task); NEED(name);
  int k;
  if ((k = findname(ipar_names, num_ipar, name)) >= 0) return MSK_XX_putintparam(t, k, v);
  if ((k = findname(dpar_names, num_dpar, name)) >= 0) return MSK_XX_putdouparam(t, k, v);
  if (findname(spar_names, num_spar, name) >= 0)
    return t->error(MSK_RES_ERR_PARAM_NAME_INT, "%s: %s is a string parameter", FN, name);
  return t->error(MSK_RES_ERR_PARAM_NAME, "%s: unknown parameter name '%s'", FN, name);
}

MSK_API int MSK_XX_putnadouparam(void *task, const char *name, double v) {
  TASK(task); NEED(name);
  int k;
  if ((k = findname(dpar_names, num_dpar, name)) >= 0) return MSK_XX_putdouparam(t, k, v);
  if ((k = findname(ipar_names, num_ipar, name)) >= 0) {
    if (!(v == std::floor(v) && v >= INT_MIN && v <= INT_MAX))
      return t->error(MSK_RES_ERR_PARAM_TYPE, "%s: integer parameter %s cannot take the value %g", FN, name, v);
    return MSK_XX_putintparam(t, k, (int)v);
  }
  if (findname(spar_names, num_spar, name) >= 0)
    return t->error(MSK_RES_ERR_PARAM_NAME_DOU, "%s: %s is a string parameter", FN, name);
  return t->error(MSK_RES_ERR_PARAM_NAME, "%s: unknown parameter name '%s'", FN, name);
}

MSK_API int MSK_XX_putnastrparam(void *task, const char *name, const char *v) {
  TASK(task); NEED(name);
  int k;
  if ((k = findname(spar_names, num_spar, name)) >= 0) return MSK_XX_putstrparam(t, k, v);
  if (findname(ipar_names, num_ipar, name) >= 0 || findname(dpar_names, num_dpar, name) >= 0)
    return t->error(MSK_RES_ERR_PARAM_NAME_STR, "%s: %s is not a string parameter", FN, name);
  return t->error(MSK_RES_ERR_PARAM_NAME, "%s: unknown parameter name '%s'", FN, name);
}

/* Name and value as text: the value is parsed by the parameter's type (integer, double or string). */
MSK_API int MSK_XX_putparam(void *task, const char *name, const char *v) {
  TASK(task); NEED(name); NEED(v);
  int k;
  char *end;
  if ((k = findname(ipar_names, num_ipar, name)) >= 0) {
    errno = 0;
    long x = strtol(v, &end, 10);
    while (*end == ' ' || *end == '\t') ++end;
    if (end == v || *end || errno || x < INT_MIN || x > INT_MAX)
      return t->error(MSK_RES_ERR_PARAM_VALUE_STR, "%s: '%s' is not an integer value for %s", FN, v, name);
    return MSK_XX_putintparam(t, k, (int)x);
  }
  if ((k = findname(dpar_names, num_dpar, name)) >= 0) {
    errno = 0;
    double x = strtod(v, &end);
    while (*end == ' ' || *end == '\t') ++end;
    if (end == v || *end || errno == ERANGE || std::isnan(x))
      return t->error(MSK_RES_ERR_PARAM_VALUE_STR, "%s: '%s' is not a double value for %s", FN, v, name);
    return MSK_XX_putdouparam(t, k, x);
  }
  if ((k = findname(spar_names, num_spar, name)) >= 0) return MSK_XX_putstrparam(t, k, v);
  return t->error(MSK_RES_ERR_PARAM_NAME, "%s: unknown parameter name '%s'", FN, name);
}

MSK_API int MSK_XX_getstrparamlen(void *task, int param, int *len) {
  TASK(task); NEED(len);
  if (param < 0 || param >= num_spar) return t->error(MSK_RES_ERR_PARAM_INDEX, "%s: invalid string parameter %d", FN, param);
  *len = (int)t->spar[param].size();
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getstrparam(void *task, int param, int maxlen, int *len, char *value) {
  TASK(task);
  if (param < 0 || param >= num_spar) return t->error(MSK_RES_ERR_PARAM_INDEX, "%s: invalid string parameter %d", FN, param);
  const std::string &s = t->spar[param];
  if (value && maxlen <= (int)s.size())
    return t->error(MSK_RES_ERR_MAX_LEN_IS_TOO_SMALL, "%s: a buffer of %d bytes cannot hold the value of %d bytes", FN, maxlen, (int)s.size());
  if (len) *len = (int)s.size();
  copyout(s, maxlen, value);
  return MSK_RES_OK;
}
