/* Stand-in for the native solver library: the solutions of a task (itr, bas, itg).
 * Puts and gets of statuses, status keys, primal and dual values (whole, slices, single items,
 * semidefinite parts), objective values, reduced costs, violations, norms and the summary.
 *
 * Sign convention, the same for both objective senses:
 *   y = slc - suc,  c - A'y = slx - sux + snx,  Cbar_j - sum_i y_i Abar_ij = Sbar_j.
 * Dual feasibility for a minimization: slc, suc, slx, sux >= 0, snx in the dual cone, Sbar_j PSD,
 * and slc/suc/slx/sux zero where the bound is infinite; for a maximization the signs are reversed
 * (<= 0, -snx in the dual cone, -Sbar_j PSD).
 * Primal objective: c'xx + cfix + sum_j <Cbar_j, Xbar_j> (quadratic terms are not included).
 * Dual objective: sum_i (slc_i lc_i - suc_i uc_i) + sum_j (slx_j lx_j - sux_j ux_j) + cfix, finite
 * bounds only.
 * Violations per item: pviolcon = max(distance of xc_i outside its bounds, |xc_i - (A xx)_i -
 * sum_j <Abar_ij, Xbar_j>|); pviolvar = distance of xx_j outside its bounds; pviolbarvar =
 * max(0, -lambda_min(Xbar_j)); dviolcon = max(wrong-signed slc_i/suc_i, |slc_i|/|suc_i| where that
 * bound is infinite, |y_i - (slc_i - suc_i)|); dviolvar likewise for slx/sux plus
 * |c_j - (A'y)_j - (slx_j - sux_j + snx_j)| and |snx_j| for a variable in no cone; dviolbarvar =
 * max(largest |entry| of Cbar_j - sum_i y_i Abar_ij - Sbar_j, -lambda_min(+-Sbar_j)); pviolitg =
 * distance of an integer variable's xx_j to the nearest integer.
 * Norms are infinity norms (largest absolute entry); nrmbarx/nrmbars run over all barvars.
 * Cone violations (both for x in K and for the duals s in K*, K* the dual cone):
 *   zero: max |x_i| (the dual cone is everything: 0); quad: max(0, |x_1:| - x_0);
 *   rquad (2 x0 x1 >= |x_2:|^2, x0, x1 >= 0): the quad violation of the rotated vector
 *   ((x0+x1)/sqrt2, (x0-x1)/sqrt2, x_2:); pexp (x0 >= x1 exp(x2/x1), x1 > 0, and its closure),
 *   dexp (x0 >= -x2 exp(x1/x2 - 1), x2 < 0, and its closure), ppow (x0^a x1^(1-a) >= |x_2:|,
 *   x0, x1 >= 0) and dpow ((x0/a)^a (x1/(1-a))^(1-a) >= |x_2:|): the largest of the negative
 *   parts of the sign conditions and the shortfall in the defining inequality (a measure of the
 *   violation, not the Euclidean distance to the cone). pexp/dexp and ppow/dpow are each other's
 *   dual cones; quad and rquad are self-dual.
 */
#include "task.h"
#include <cmath>
#include <algorithm>
#include <type_traits>

extern "C" void dsyev_(const char *jobz, const char *uplo, const int *n, double *a, const int *lda,
                       double *w, double *work, const int *lwork, int *info, size_t, size_t);

#define RET(x) return (rescode_t)(x)

enum { DIM_CON, DIM_VAR, DIM_CONE };

static const double SQRT1_2 = 0.70710678118654752440;

/* ---------- access ---------- */

static int checkts(Task *t, int s) {
  if (!t) return MSK_RES_ERR_NULL_TASK;
  if (!validsol(s)) return t->error(MSK_RES_ERR_INVALID_WHICHSOL, "Invalid solution type %d.", s);
  return MSK_RES_OK;
}

/* The defined solution s, sized to the problem, or an error. */
static int getsol(Task *t, int s, Solution **x) {
  int r = checkts(t, s);
  if (r) return r;
  if (!t->sol[s].defined) return t->error(MSK_RES_ERR_UNDEF_SOLUTION, "Solution %d is not defined.", s);
  t->sizesol(s);
  *x = &t->sol[s];
  return MSK_RES_OK;
}

/* Solution s for a put: defined from now on (a fresh one if it was undefined), sized. */
static int putsol(Task *t, int s, Solution **x) {
  int r = checkts(t, s);
  if (r) return r;
  if (!t->sol[s].defined) t->sol[s] = Solution();
  t->sizesol(s);
  t->sol[s].defined = true;
  *x = &t->sol[s];
  return MSK_RES_OK;
}

static int dimsize(Task *t, int dim) {
  return dim == DIM_CON ? t->numcon() : dim == DIM_VAR ? t->numvar() : t->numcone();
}

static int checkslice(Task *t, int dim, int first, int last) {
  int n = dimsize(t, dim);
  if (first < 0 || first > n)
    return t->error(dim == DIM_CON ? MSK_RES_ERR_FIRSTI : dim == DIM_VAR ? MSK_RES_ERR_FIRSTJ : MSK_RES_ERR_FIRST,
                    "first = %d is outside [0, %d].", first, n);
  if (last < first || last > n)
    return t->error(dim == DIM_CON ? MSK_RES_ERR_LASTI : dim == DIM_VAR ? MSK_RES_ERR_LASTJ : MSK_RES_ERR_LAST,
                    "last = %d is outside [%d, %d].", last, first, n);
  return MSK_RES_OK;
}

static int checkindex(Task *t, int dim, int i) {
  int n = dimsize(t, dim);
  if (i < 0 || i >= n) return t->error(MSK_RES_ERR_INDEX, "Index %d is outside [0, %d).", i, n);
  return MSK_RES_OK;
}

static bool validsk(int sk) { return sk >= SK_UNK && sk <= SK_INF; }

/* Copies a part [first,last) of a solution array out (whole: the full range). Null: skipped. */
template <class T>
static int getpart(void *task, int s, std::vector<T> Solution::*f, int dim, bool whole, int first, int last, T *out) {
  Task *t = (Task *)task; Solution *x = nullptr; int r = getsol(t, s, &x);
  if (r) return r;
  if (whole) { first = 0; last = dimsize(t, dim); }
  if ((r = checkslice(t, dim, first, last))) return r;
  if (out) std::copy((x->*f).begin() + first, (x->*f).begin() + last, out);
  return MSK_RES_OK;
}

template <class T>
static int putpart(void *task, int s, std::vector<T> Solution::*f, int dim, bool whole, int first, int last, const T *in) {
  Task *t = (Task *)task;
  int r = checkts(t, s);
  if (r) return r;
  if (whole) { first = 0; last = dimsize(t, dim); }
  if ((r = checkslice(t, dim, first, last))) return r;
  if (!in && last > first) return t->error(MSK_RES_ERR_NULL_POINTER, "The array argument is null.");
  if constexpr (std::is_same<T, int>::value)
    for (int i = 0; i < last - first; ++i)
      if (!validsk(in[i])) return t->error(MSK_RES_ERR_INV_SK, "Invalid status key %d at %d.", in[i], first + i);
  Solution *x = nullptr; putsol(t, s, &x);
  std::copy(in, in + (last - first), (x->*f).begin() + first);
  return MSK_RES_OK;
}

#define SOLVEC(name, T, fld, dim)                                                                   \
  MSK_API rescode_t MSK_XX_get##name(void *task, int s, T *v) { RET(getpart(task, s, &Solution::fld, dim, true, 0, 0, v)); } \
  MSK_API rescode_t MSK_XX_get##name##slice(void *task, int s, int first, int last, T *v) {         \
    RET(getpart(task, s, &Solution::fld, dim, false, first, last, v)); }                             \
  MSK_API rescode_t MSK_XX_put##name(void *task, int s, const T *v) { RET(putpart(task, s, &Solution::fld, dim, true, 0, 0, v)); } \
  MSK_API rescode_t MSK_XX_put##name##slice(void *task, int s, int first, int last, const T *v) {   \
    RET(putpart(task, s, &Solution::fld, dim, false, first, last, v)); }

SOLVEC(skc, int, skc, DIM_CON)
SOLVEC(skx, int, skx, DIM_VAR)
SOLVEC(xc, double, xc, DIM_CON)
SOLVEC(xx, double, xx, DIM_VAR)
SOLVEC(y, double, y, DIM_CON)
SOLVEC(slc, double, slc, DIM_CON)
SOLVEC(suc, double, suc, DIM_CON)
SOLVEC(slx, double, slx, DIM_VAR)
SOLVEC(sux, double, sux, DIM_VAR)
SOLVEC(snx, double, snx, DIM_VAR)

MSK_API rescode_t MSK_XX_getskn(void *task, int s, int *skn) {
  RET(getpart(task, s, &Solution::skn, DIM_CONE, true, 0, 0, skn));
}

MSK_API rescode_t MSK_XX_solutiondef(void *task, int s, int *isdef) {
  Task *t = (Task *)task; int r = checkts(t, s);
  if (r) RET(r);
  *isdef = t->sol[s].defined ? 1 : 0;
  RET(MSK_RES_OK);
}

MSK_API rescode_t MSK_XX_getprosta(void *task, int s, int *prosta) {
  Solution *x = nullptr; int r = getsol((Task *)task, s, &x);
  if (r) RET(r);
  *prosta = x->prosta;
  RET(MSK_RES_OK);
}

MSK_API rescode_t MSK_XX_getsolution(void *task, int s, int *prosta, int *solsta, int *skc, int *skx, int *skn,
                                     double *xc, double *xx, double *y, double *slc, double *suc,
                                     double *slx, double *sux, double *snx) {
  Solution *x = nullptr; int r = getsol((Task *)task, s, &x);
  if (r) RET(r);
  *prosta = x->prosta; *solsta = x->solsta;
  auto cp = [](const auto &v, auto *out) { if (out) std::copy(v.begin(), v.end(), out); };
  cp(x->skc, skc); cp(x->skx, skx); cp(x->skn, skn);
  cp(x->xc, xc); cp(x->xx, xx); cp(x->y, y); cp(x->slc, slc); cp(x->suc, suc);
  cp(x->slx, slx); cp(x->sux, sux); cp(x->snx, snx);
  RET(MSK_RES_OK);
}

MSK_API rescode_t MSK_XX_putsolution(void *task, int s, const int *skc, const int *skx, const int *skn,
                                     const double *xc, const double *xx, const double *y, const double *slc,
                                     const double *suc, const double *slx, const double *sux, const double *snx) {
  Task *t = (Task *)task; int r = checkts(t, s);
  if (r) RET(r);
  int m = t->numcon(), n = t->numvar(), k = t->numcone();
  struct { const int *a; int len; } keys[] = {{skc, m}, {skx, n}, {skn, k}};
  for (auto &kk : keys)
    for (int i = 0; kk.a && i < kk.len; ++i)
      if (!validsk(kk.a[i])) RET(t->error(MSK_RES_ERR_INV_SK, "Invalid status key %d at %d.", kk.a[i], i));
  Solution *x = nullptr; putsol(t, s, &x);
  auto cp = [](const auto *in, auto &v) { if (in) std::copy(in, in + v.size(), v.begin()); };
  cp(skc, x->skc); cp(skx, x->skx); cp(skn, x->skn);
  cp(xc, x->xc); cp(xx, x->xx); cp(y, x->y); cp(slc, x->slc); cp(suc, x->suc);
  cp(slx, x->slx); cp(sux, x->sux); cp(snx, x->snx);
  RET(MSK_RES_OK);
}

MSK_API rescode_t MSK_XX_putconsolutioni(void *task, int i, int s, int sk, double xv, double sl, double su) {
  Task *t = (Task *)task; int r = checkts(t, s);
  if (r || (r = checkindex(t, DIM_CON, i))) RET(r);
  if (!validsk(sk)) RET(t->error(MSK_RES_ERR_INV_SK, "Invalid status key %d.", sk));
  Solution *x = nullptr; putsol(t, s, &x);
  x->skc[i] = sk; x->xc[i] = xv; x->slc[i] = sl; x->suc[i] = su;
  RET(MSK_RES_OK);
}

MSK_API rescode_t MSK_XX_putvarsolutionj(void *task, int j, int s, int sk, double xv, double sl, double su, double sn) {
  Task *t = (Task *)task; int r = checkts(t, s);
  if (r || (r = checkindex(t, DIM_VAR, j))) RET(r);
  if (!validsk(sk)) RET(t->error(MSK_RES_ERR_INV_SK, "Invalid status key %d.", sk));
  Solution *x = nullptr; putsol(t, s, &x);
  x->skx[j] = sk; x->xx[j] = xv; x->slx[j] = sl; x->sux[j] = su; x->snx[j] = sn;
  RET(MSK_RES_OK);
}

MSK_API rescode_t MSK_XX_putsolutionyi(void *task, int i, int s, double yv) {
  Task *t = (Task *)task; int r = checkts(t, s);
  if (r || (r = checkindex(t, DIM_CON, i))) RET(r);
  Solution *x = nullptr; putsol(t, s, &x);
  x->y[i] = yv;
  RET(MSK_RES_OK);
}

MSK_API rescode_t MSK_XX_getsolutionslice(void *task, int s, int item, int first, int last, double *values) {
  static std::vector<double> Solution::*const items[] = {
    &Solution::xc, &Solution::xx, &Solution::y, &Solution::slc, &Solution::suc,
    &Solution::slx, &Solution::sux, &Solution::snx};
  static const int dims[] = {DIM_CON, DIM_VAR, DIM_CON, DIM_CON, DIM_CON, DIM_VAR, DIM_VAR, DIM_VAR};
  Task *t = (Task *)task; int r = checkts(t, s);
  if (r) RET(r);
  if (item < 0 || item > 7) RET(t->error(MSK_RES_ERR_SOLITEM, "Invalid solution item %d.", item));
  RET(getpart(task, s, items[item], dims[item], false, first, last, values));
}

/* ---------- semidefinite parts ---------- */

static int barlen(Task *t, int j) { return t->barvardim[j] * (t->barvardim[j] + 1) / 2; }

static int getbar(void *task, int s, bool dual, int j, double *out) {
  Task *t = (Task *)task; Solution *x = nullptr; int r = getsol(t, s, &x);
  if (r) return r;
  if (j < 0 || j >= t->numbarvar()) return t->error(MSK_RES_ERR_INDEX, "Barvar index %d is outside [0, %d).", j, t->numbarvar());
  if (!out) return t->error(MSK_RES_ERR_NULL_POINTER, "The array argument is null.");
  const std::vector<double> &v = (dual ? x->bars : x->barx)[j];
  std::copy(v.begin(), v.end(), out);
  return MSK_RES_OK;
}

static int putbar(void *task, int s, bool dual, int j, const double *in) {
  Task *t = (Task *)task; int r = checkts(t, s);
  if (r) return r;
  if (j < 0 || j >= t->numbarvar()) return t->error(MSK_RES_ERR_INDEX, "Barvar index %d is outside [0, %d).", j, t->numbarvar());
  if (!in) return t->error(MSK_RES_ERR_NULL_POINTER, "The array argument is null.");
  Solution *x = nullptr; putsol(t, s, &x);
  std::vector<double> &v = (dual ? x->bars : x->barx)[j];
  std::copy(in, in + v.size(), v.begin());
  return MSK_RES_OK;
}

static int getbarslice(void *task, int s, bool dual, int first, int last, MSKint64t size, double *out) {
  Task *t = (Task *)task; Solution *x = nullptr; int r = getsol(t, s, &x);
  if (r) return r;
  int nb = t->numbarvar();
  if (first < 0 || first > nb) return t->error(MSK_RES_ERR_FIRST, "first = %d is outside [0, %d].", first, nb);
  if (last < first || last > nb) return t->error(MSK_RES_ERR_LAST, "last = %d is outside [%d, %d].", last, first, nb);
  MSKint64t need = 0;
  for (int j = first; j < last; ++j) need += barlen(t, j);
  if (size < need) return t->error(MSK_RES_ERR_SLICE_SIZE, "The slice size %lld is less than %lld.", (long long)size, (long long)need);
  if (!out) return need ? t->error(MSK_RES_ERR_NULL_POINTER, "The array argument is null.") : MSK_RES_OK;
  for (int j = first; j < last; ++j) {
    const std::vector<double> &v = (dual ? x->bars : x->barx)[j];
    out = std::copy(v.begin(), v.end(), out);
  }
  return MSK_RES_OK;
}

MSK_API rescode_t MSK_XX_getbarxj(void *task, int s, int j, double *v) { RET(getbar(task, s, false, j, v)); }
MSK_API rescode_t MSK_XX_getbarsj(void *task, int s, int j, double *v) { RET(getbar(task, s, true, j, v)); }
MSK_API rescode_t MSK_XX_putbarxj(void *task, int s, int j, const double *v) { RET(putbar(task, s, false, j, v)); }
MSK_API rescode_t MSK_XX_putbarsj(void *task, int s, int j, const double *v) { RET(putbar(task, s, true, j, v)); }
MSK_API rescode_t MSK_XX_getbarxslice(void *task, int s, int first, int last, MSKint64t size, double *v) {
  RET(getbarslice(task, s, false, first, last, size, v));
}
MSK_API rescode_t MSK_XX_getbarsslice(void *task, int s, int first, int last, MSKint64t size, double *v) {
  RET(getbarslice(task, s, true, first, last, size, v));
}

/* ---------- evaluation helpers ---------- */

static int bkcon(const Task *t, int i) { return i < (int)t->bkc.size() ? t->bkc[i] : BK_FR; }
static int bkvar(const Task *t, int j) { return j < (int)t->bkx.size() ? t->bkx[j] : BK_FR; }
static bool haslo(int bk) { return bk == BK_LO || bk == BK_FX || bk == BK_RA; }
static bool hasup(int bk) { return bk == BK_UP || bk == BK_FX || bk == BK_RA; }

/* Index of (k,l) in the packed lower triangle (column by column) of a d x d matrix. */
static size_t pidx(int d, int k, int l) {
  if (k < l) std::swap(k, l);
  return (size_t)l * d - (size_t)l * (l - 1) / 2 + (k - l);
}

static bool inb(int d, int k, int l) { return k >= 0 && l >= 0 && k < d && l < d; }

/* <M, X>: M given by lower-triangle entries, X packed; off-diagonal entries count twice. */
static double tinner(const Task *t, const BarTerm &bt, const std::vector<double> &X, int d) {
  double s = 0;
  for (size_t k = 0; k < bt.mat.size(); ++k) {
    if (bt.mat[k] < 0 || bt.mat[k] >= (MSKint64t)t->symmat.size()) continue;
    const SymMat &M = t->symmat[bt.mat[k]];
    for (size_t e = 0; e < M.val.size(); ++e)
      if (inb(d, M.subi[e], M.subj[e])) s += bt.w[k] * M.val[e] * X[pidx(d, M.subi[e], M.subj[e])] * (M.subi[e] == M.subj[e] ? 1 : 2);
  }
  return s;
}
static double binner(const std::map<IJ, double> &blk, const std::vector<double> &X, int d) {
  double s = 0;
  for (auto &e : blk)
    if (inb(d, e.first.first, e.first.second)) s += e.second * X[pidx(d, e.first.first, e.first.second)] * (e.first.first == e.first.second ? 1 : 2);
  return s;
}

/* Adds a * (matrix) into the full column-major d x d matrix F. */
static void addsym(std::vector<double> &F, int d, int k, int l, double v) {
  if (!inb(d, k, l)) return;
  F[(size_t)l * d + k] += v;
  if (k != l) F[(size_t)k * d + l] += v;
}
static void addterm(const Task *t, const BarTerm &bt, double a, std::vector<double> &F, int d) {
  for (size_t k = 0; k < bt.mat.size(); ++k) {
    if (bt.mat[k] < 0 || bt.mat[k] >= (MSKint64t)t->symmat.size()) continue;
    const SymMat &M = t->symmat[bt.mat[k]];
    for (size_t e = 0; e < M.val.size(); ++e) addsym(F, d, M.subi[e], M.subj[e], a * bt.w[k] * M.val[e]);
  }
}
static void addblk(const std::map<IJ, double> &blk, double a, std::vector<double> &F, int d) {
  for (auto &e : blk) addsym(F, d, e.first.first, e.first.second, a * e.second);
}
static void addpacked(const std::vector<double> &X, double a, std::vector<double> &F, int d) {
  for (int l = 0; l < d; ++l)
    for (int k = l; k < d; ++k) addsym(F, d, k, l, a * X[pidx(d, k, l)]);
}

/* Smallest eigenvalue of the symmetric full d x d matrix F (LAPACK dsyev). */
static double lammin(std::vector<double> F, int d) {
  if (d <= 0) return 0;
  std::vector<double> w(d);
  int lwork = -1, info = 0; double q;
  dsyev_("N", "L", &d, F.data(), &d, w.data(), &q, &lwork, &info, 1, 1);
  lwork = std::max(1, (int)q);
  std::vector<double> work(lwork);
  dsyev_("N", "L", &d, F.data(), &d, w.data(), work.data(), &lwork, &info, 1, 1);
  return info == 0 ? w[0] : NAN;
}

static double nrm2(const double *v, size_t n) {
  double s = 0;
  for (size_t i = 0; i < n; ++i) s += v[i] * v[i];
  return std::sqrt(s);
}

/* Violation of v in the cone of the given type (see the top comment). */
static double coneviol(int type, double a, const std::vector<double> &v) {
  size_t n = v.size();
  double r = 0;
  if (n == 0) return 0;
  switch (type) {
  case CT_ZERO:
    for (double e : v) r = std::max(r, std::fabs(e));
    return r;
  case CT_QUAD:
    return std::max(0.0, nrm2(v.data() + 1, n - 1) - v[0]);
  case CT_RQUAD: {
    if (n < 2) return std::max(0.0, -v[0]);
    double d = (v[0] - v[1]) * SQRT1_2, t2 = nrm2(v.data() + 2, n - 2);
    return std::max(0.0, std::sqrt(d * d + t2 * t2) - (v[0] + v[1]) * SQRT1_2);
  }
  case CT_PEXP:
    if (n != 3) return 0;
    if (v[1] > 0) return std::max(0.0, v[1] * std::exp(v[2] / v[1]) - v[0]);
    return std::max({0.0, -v[1], -v[0], v[2]});
  case CT_DEXP:
    if (n != 3) return 0;
    if (v[2] < 0) return std::max(0.0, -v[2] * std::exp(v[1] / v[2] - 1) - v[0]);
    return std::max({0.0, v[2], -v[0], -v[1]});
  case CT_PPOW: case CT_DPOW: {
    if (n < 2) return 0;
    double x0 = std::max(v[0], 0.0), x1 = std::max(v[1], 0.0);
    if (type == CT_DPOW) { x0 /= a; x1 /= 1 - a; }
    double g = std::pow(x0, a) * std::pow(x1, 1 - a);
    return std::max({0.0, -v[0], -v[1], nrm2(v.data() + 2, n - 2) - g});
  }
  }
  return 0;
}

static int dualcone(int type) {
  switch (type) {
  case CT_PEXP: return CT_DEXP;
  case CT_DEXP: return CT_PEXP;
  case CT_PPOW: return CT_DPOW;
  case CT_DPOW: return CT_PPOW;
  default: return type;
  }
}

/* A xx + sum_j <Abar_ij, Xbar_j>, per constraint i. */
void activity(const Task *t, const Solution &x, std::vector<double> &ax) {
  int m = t->numcon(), n = t->numvar();
  ax.assign(m, 0);
  for (int i = 0; i < m; ++i)
    for (auto &e : t->arow[i])
      if (e.first >= 0 && e.first < n) ax[i] += e.second * x.xx[e.first];
  for (auto &e : t->bara) {
    int i = e.first.first, j = e.first.second;
    if (i >= 0 && i < m && j >= 0 && j < t->numbarvar()) ax[i] += tinner(t, e.second, x.barx[j], t->barvardim[j]);
  }
  for (auto &e : t->barablk) {
    int i = e.first.first, j = e.first.second;
    if (i >= 0 && i < m && j >= 0 && j < t->numbarvar()) ax[i] += binner(e.second, x.barx[j], t->barvardim[j]);
  }
}

double primalobj(const Task *t, const Solution &x) {
  double s = t->cfix;
  for (int j = 0; j < t->numvar(); ++j) s += t->c[j] * x.xx[j];
  for (auto &e : t->barc)
    if (e.first >= 0 && e.first < t->numbarvar()) s += tinner(t, e.second, x.barx[e.first], t->barvardim[e.first]);
  for (auto &e : t->barcblk)
    if (e.first >= 0 && e.first < t->numbarvar()) s += binner(e.second, x.barx[e.first], t->barvardim[e.first]);
  return s;
}

double dualobj(const Task *t, const Solution &x) {
  double s = t->cfix;
  for (int i = 0; i < t->numcon(); ++i) {
    if (haslo(bkcon(t, i))) s += x.slc[i] * t->blc[i];
    if (hasup(bkcon(t, i))) s -= x.suc[i] * t->buc[i];
  }
  for (int j = 0; j < t->numvar(); ++j) {
    if (haslo(bkvar(t, j))) s += x.slx[j] * t->blx[j];
    if (hasup(bkvar(t, j))) s -= x.sux[j] * t->bux[j];
  }
  return s;
}

/* Everything the violations of one solution need, computed once per call. */
struct Eval {
  Task *t; Solution *x = nullptr; double sgn;
  std::vector<double> ax;     /* A xx + sum_j <Abar_ij, Xbar_j> */
  std::vector<double> aty;    /* A'y */
  std::vector<char> incone;   /* variable is a member of some cone */
  Eval(Task *t_, Solution *x_) : t(t_), x(x_), sgn(t_->sense == SENSE_MAXIMIZE ? -1 : 1) {
    int m = t->numcon(), n = t->numvar();
    activity(t, *x, ax);
    aty.assign(n, 0); incone.assign(n, 0);
    for (int i = 0; i < m; ++i)
      for (auto &e : t->arow[i])
        if (e.first >= 0 && e.first < n) aty[e.first] += e.second * x->y[i];
    for (auto &c : t->cones)
      for (int j : c.sub) if (j >= 0 && j < n) incone[j] = 1;
  }
  /* how far v lies outside the bounds of entry i (bk, bl, bu: the bound arrays) */
  static double boundviol(int bk, const std::vector<double> &bl, const std::vector<double> &bu, int i, double v) {
    double r = 0;
    if (haslo(bk) && i < (int)bl.size()) r = std::max(r, bl[i] - v);
    if (hasup(bk) && i < (int)bu.size()) r = std::max(r, v - bu[i]);
    return r;
  }
  double pcon(int i) const {
    return std::max(boundviol(bkcon(t, i), t->blc, t->buc, i, x->xc[i]), std::fabs(x->xc[i] - ax[i]));
  }
  double pvar(int j) const { return boundviol(bkvar(t, j), t->blx, t->bux, j, x->xx[j]); }
  /* sign (and zero for an infinite bound) of a bound dual */
  double sview(double s, bool finite) const { return finite ? std::max(0.0, -sgn * s) : std::fabs(s); }
  double dcon(int i) const {
    int bk = bkcon(t, i);
    return std::max({sview(x->slc[i], haslo(bk)), sview(x->suc[i], hasup(bk)),
                     std::fabs(x->y[i] - (x->slc[i] - x->suc[i]))});
  }
  double dvar(int j) const {
    int bk = bkvar(t, j);
    double res = t->c[j] - aty[j] - (x->slx[j] - x->sux[j] + x->snx[j]);
    return std::max({sview(x->slx[j], haslo(bk)), sview(x->sux[j], hasup(bk)), std::fabs(res),
                     incone[j] ? 0.0 : std::fabs(x->snx[j])});
  }
  std::vector<double> members(int k, const std::vector<double> &v, double a) const {
    std::vector<double> r;
    for (int j : t->cones[k].sub) r.push_back(j >= 0 && j < (int)v.size() ? a * v[j] : 0);
    return r;
  }
  double pcone(int k) const { return coneviol(t->cones[k].type, t->cones[k].par, members(k, x->xx, 1)); }
  double dcone(int k) const {
    const Cone &c = t->cones[k];
    if (c.type == CT_ZERO) return 0;
    return coneviol(dualcone(c.type), c.par, members(k, x->snx, sgn));
  }
  double pbar(int j) const {
    int d = t->barvardim[j];
    std::vector<double> F((size_t)d * d);
    addpacked(x->barx[j], 1, F, d);
    return std::max(0.0, -lammin(F, d));
  }
  /* max(|Cbar_j - sum_i y_i Abar_ij - Sbar_j|_max, -lambda_min(sgn Sbar_j)) */
  double dbar(int j) const {
    int d = t->barvardim[j];
    std::vector<double> S((size_t)d * d), R((size_t)d * d);
    addpacked(x->bars[j], sgn, S, d);
    auto c = t->barc.find(j);
    if (c != t->barc.end()) addterm(t, c->second, 1, R, d);
    auto cb = t->barcblk.find(j);
    if (cb != t->barcblk.end()) addblk(cb->second, 1, R, d);
    for (auto &e : t->bara)
      if (e.first.second == j && e.first.first >= 0 && e.first.first < t->numcon())
        addterm(t, e.second, -x->y[e.first.first], R, d);
    for (auto &e : t->barablk)
      if (e.first.second == j && e.first.first >= 0 && e.first.first < t->numcon())
        addblk(e.second, -x->y[e.first.first], R, d);
    addpacked(x->bars[j], -1, R, d);
    double r = 0;
    for (double v : R) r = std::max(r, std::fabs(v));
    return std::max({r, 0.0, -lammin(S, d)});
  }
  double itg() const {
    double r = 0;
    for (int j = 0; j < t->numvar() && j < (int)t->vartype.size(); ++j)
      if (t->vartype[j] == VT_INT) r = std::max(r, std::fabs(x->xx[j] - std::round(x->xx[j])));
    return r;
  }
};

/* ---------- objectives, reduced costs, violations, norms, info ---------- */

MSK_API rescode_t MSK_XX_getprimalobj(void *task, int s, double *obj) {
  Task *t = (Task *)task; Solution *x = nullptr; int r = getsol(t, s, &x);
  if (r) RET(r);
  *obj = primalobj(t, *x);
  RET(MSK_RES_OK);
}

MSK_API rescode_t MSK_XX_getdualobj(void *task, int s, double *obj) {
  Task *t = (Task *)task; Solution *x = nullptr; int r = getsol(t, s, &x);
  if (r) RET(r);
  *obj = dualobj(t, *x);
  RET(MSK_RES_OK);
}

MSK_API rescode_t MSK_XX_getreducedcosts(void *task, int s, int first, int last, double *rc) {
  Task *t = (Task *)task; Solution *x = nullptr; int r = getsol(t, s, &x);
  if (r || (r = checkslice(t, DIM_VAR, first, last))) RET(r);
  if (!rc) RET(MSK_RES_OK);
  Eval ev(t, x);
  for (int j = first; j < last; ++j) rc[j - first] = t->c[j] - ev.aty[j];
  RET(MSK_RES_OK);
}

/* Fills viol[k] = f(sub[k]) after checking each index against the count of its kind. */
template <class F>
static int viols(void *task, int s, int dim, int num, const int *sub, double *viol, F f) {
  Task *t = (Task *)task; Solution *x = nullptr; int r = getsol(t, s, &x);
  if (r) return r;
  int n = dim < 0 ? t->numbarvar() : dimsize(t, dim);
  if (num < 0) return t->error(MSK_RES_ERR_ARG_IS_TOO_SMALL, "num = %d is negative.", num);
  if (num > 0 && (!sub || !viol)) return t->error(MSK_RES_ERR_NULL_POINTER, "The array argument is null.");
  for (int k = 0; k < num; ++k)
    if (sub[k] < 0 || sub[k] >= n) return t->error(MSK_RES_ERR_INDEX, "Index %d is outside [0, %d).", sub[k], n);
  Eval ev(t, x);
  for (int k = 0; k < num; ++k) viol[k] = f(ev, sub[k]);
  return MSK_RES_OK;
}

#define VIOL(name, dim, expr)                                                               \
  MSK_API rescode_t MSK_XX_get##name(void *task, int s, int num, const int *sub, double *viol) { \
    RET(viols(task, s, dim, num, sub, viol, [](const Eval &ev, int i) { return expr; }));    \
  }
VIOL(pviolcon, DIM_CON, ev.pcon(i))
VIOL(pviolvar, DIM_VAR, ev.pvar(i))
VIOL(pviolbarvar, -1, ev.pbar(i))
VIOL(pviolcones, DIM_CONE, ev.pcone(i))
VIOL(dviolcon, DIM_CON, ev.dcon(i))
VIOL(dviolvar, DIM_VAR, ev.dvar(i))
VIOL(dviolbarvar, -1, ev.dbar(i))
VIOL(dviolcones, DIM_CONE, ev.dcone(i))

template <class F>
static double maxover(int n, F f) {
  double r = 0;
  for (int i = 0; i < n; ++i) r = std::max(r, f(i));
  return r;
}

static double nrminf(const std::vector<double> &v) {
  double r = 0;
  for (double e : v) r = std::max(r, std::fabs(e));
  return r;
}
static double nrminf(const std::vector<std::vector<double>> &v) {
  double r = 0;
  for (auto &e : v) r = std::max(r, nrminf(e));
  return r;
}

MSK_API rescode_t MSK_XX_getsolutioninfo(void *task, int s, double *pobj, double *pviolcon, double *pviolvar,
                                         double *pviolbarvar, double *pviolcone, double *pviolitg, double *dobj,
                                         double *dviolcon, double *dviolvar, double *dviolbarvar, double *dviolcone) {
  Task *t = (Task *)task; Solution *x = nullptr; int r = getsol(t, s, &x);
  if (r) RET(r);
  Eval ev(t, x);
  *pobj = primalobj(t, *x); *dobj = dualobj(t, *x);
  *pviolcon = maxover(t->numcon(), [&](int i) { return ev.pcon(i); });
  *pviolvar = maxover(t->numvar(), [&](int i) { return ev.pvar(i); });
  *pviolbarvar = maxover(t->numbarvar(), [&](int i) { return ev.pbar(i); });
  *pviolcone = maxover(t->numcone(), [&](int i) { return ev.pcone(i); });
  *pviolitg = ev.itg();
  *dviolcon = maxover(t->numcon(), [&](int i) { return ev.dcon(i); });
  *dviolvar = maxover(t->numvar(), [&](int i) { return ev.dvar(i); });
  *dviolbarvar = maxover(t->numbarvar(), [&](int i) { return ev.dbar(i); });
  *dviolcone = maxover(t->numcone(), [&](int i) { return ev.dcone(i); });
  RET(MSK_RES_OK);
}

MSK_API rescode_t MSK_XX_getprimalsolutionnorms(void *task, int s, double *nrmxc, double *nrmxx, double *nrmbarx) {
  Solution *x = nullptr; int r = getsol((Task *)task, s, &x);
  if (r) RET(r);
  *nrmxc = nrminf(x->xc); *nrmxx = nrminf(x->xx); *nrmbarx = nrminf(x->barx);
  RET(MSK_RES_OK);
}

MSK_API rescode_t MSK_XX_getdualsolutionnorms(void *task, int s, double *nrmy, double *nrmslc, double *nrmsuc,
                                              double *nrmslx, double *nrmsux, double *nrmsnx, double *nrmbars) {
  Solution *x = nullptr; int r = getsol((Task *)task, s, &x);
  if (r) RET(r);
  *nrmy = nrminf(x->y); *nrmslc = nrminf(x->slc); *nrmsuc = nrminf(x->suc);
  *nrmslx = nrminf(x->slx); *nrmsux = nrminf(x->sux); *nrmsnx = nrminf(x->snx); *nrmbars = nrminf(x->bars);
  RET(MSK_RES_OK);
}

/* ---------- summary ---------- */

const char *const prosta_names[] = {"unknown", "prim_and_dual_feas", "prim_feas", "dual_feas",
  "prim_infeas", "dual_infeas", "prim_and_dual_infeas", "ill_posed", "prim_infeas_or_unbounded"};
const char *const solsta_names[] = {"unknown", "optimal", "prim_feas", "dual_feas",
  "prim_and_dual_feas", "prim_infeas_cer", "dual_infeas_cer", "prim_illposed_cer",
  "dual_illposed_cer", "integer_optimal"};

static const char *prostaname(int p) { return p >= 0 && p <= 8 ? prosta_names[p] : "?"; }
static const char *solstaname(int s) { return s >= 0 && s <= 9 ? solsta_names[s] : "?"; }

MSK_API rescode_t MSK_XX_solutionsummary(void *task, int whichstream) {
  Task *t = (Task *)task;
  if (!t) RET(MSK_RES_ERR_NULL_TASK);
  if (whichstream < 0 || whichstream >= NUM_STREAM)
    RET(t->error(MSK_RES_ERR_INVALID_STREAM, "Invalid stream %d.", whichstream));
  static const int order[] = {SOL_BAS, SOL_ITR, SOL_ITG};
  static const char *names[] = {"Interior", "Basic", "Integer"};
  t->print(whichstream, "Solution summary\n");
  bool any = false;
  for (int s : order) {
    if (!t->sol[s].defined) continue;
    any = true;
    double v[11];
    MSK_XX_getsolutioninfo(task, s, v, v + 1, v + 2, v + 3, v + 4, v + 5, v + 6, v + 7, v + 8, v + 9, v + 10);
    Solution &x = t->sol[s];
    t->print(whichstream, "  %s solution\n    Problem status  : %s\n    Solution status : %s\n", names[s],
             prostaname(x.prosta), solstaname(x.solsta));
    double pv = std::max({v[1], v[2], v[3], v[4]}), dv = std::max({v[7], v[8], v[9], v[10]});
    if (s == SOL_ITG)
      t->print(whichstream, "    Primal.  obj: %.10e    max viol: %.1e    integer viol: %.1e\n", v[0], pv, v[5]);
    else
      t->print(whichstream, "    Primal.  obj: %.10e    max viol: %.1e\n    Dual.    obj: %.10e    max viol: %.1e\n",
               v[0], pv, v[6], dv);
  }
  if (!any) t->print(whichstream, "  No solution is defined.\n");
  RET(MSK_RES_OK);
}
