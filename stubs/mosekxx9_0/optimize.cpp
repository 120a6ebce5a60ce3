/* Stand-in for the native solver library libmosekxx9_0: MSK_XX_optimizetrm.
 * Linear problems go to GLPK (simplex -> basic solution; with integer variables branch and cut ->
 * integer solution); continuous problems with quadratic/rotated quadratic cones and semidefinite
 * variables go to DSDP (interior solution). Anything else is left unsolved.
 * Dual sign convention for both senses: y = slc - suc and c - A'y = slx - sux + snx
 * (slc, suc, slx, sux >= 0 when minimizing, <= 0 when maximizing). */
#include "task.h"
#include <glpk.h>
extern "C" {
#include <dsdp5.h>   /* declares DSDPSetConvergenceFlag outside its own extern "C" */
}
#include <algorithm>
#include <new>
#include <chrono>
#include <cmath>

extern "C" {
void dsyev_(const char *jobz, const char *uplo, const int *n, double *a, const int *lda, double *w,
            double *work, const int *lwork, int *info);
}

namespace {

/* info item indexes (src/dinfitem.cs, iinfitem.cs, liinfitem.cs) */
enum { D_INTPNT_DUAL_OBJ = 7, D_INTPNT_PRIMAL_OBJ = 12, D_INTPNT_TIME = 13, D_MIO_OBJ_INT = 23,
       D_MIO_TIME = 29, D_OPTIMIZER_TIME = 31, D_SIM_OBJ = 43, D_SIM_PRIMAL_TIME = 44, D_SIM_TIME = 45,
       D_BAS_DUAL_OBJ = 46, D_BAS_PRIMAL_OBJ = 57, D_ITG_PRIMAL_OBJ = 63, D_ITR_DUAL_OBJ = 69,
       D_ITR_PRIMAL_OBJ = 84 };
enum { I_INTPNT_ITER = 16, I_MIO_NUM_ACTIVE_NODES = 23, I_MIO_NUM_INT_SOLUTIONS = 29, I_MIO_NUMCON = 35,
       I_MIO_NUMINT = 42, I_MIO_NUMVAR = 48, I_OPT_NUMCON = 69, I_OPT_NUMVAR = 70,
       I_OPTIMIZE_RESPONSE = 71, I_RD_NUMBARVAR = 74, I_RD_NUMCON = 75, I_RD_NUMCONE = 76,
       I_RD_NUMINTVAR = 77, I_RD_NUMQ = 78, I_RD_NUMVAR = 79, I_RD_PROTYPE = 80, I_SIM_NUMCON = 86,
       I_SIM_NUMVAR = 87, I_SIM_PRIMAL_ITER = 92, I_SOL_BAS_PROSTA = 94 };
enum { L_RD_NUMANZ = 11, L_RD_NUMQNZ = 12 };
/* callbackcode (src/GlobalNamespace.cs) */
enum { CB_BEGIN_CONIC = 1, CB_BEGIN_MIO = 11, CB_BEGIN_OPTIMIZER = 12, CB_BEGIN_PRIMAL_SIMPLEX = 18,
       CB_CONIC = 27, CB_END_CONIC = 30, CB_END_MIO = 40, CB_END_OPTIMIZER = 41,
       CB_END_PRIMAL_SIMPLEX = 47, CB_IM_MIO = 65, CB_NEW_INT_MIO = 80, CB_PRIMAL_SIMPLEX = 81 };
/* problemtype */
enum { PT_LO = 0, PT_QO = 1, PT_QCQO = 2, PT_CONIC = 3, PT_MIXED = 4 };

typedef std::chrono::steady_clock Clock;

/* One run of optimize: the task, the start time and whether the callback asked to stop. */
struct Run {
  Task *t;
  Clock::time_point t0 = Clock::now();
  bool stopped = false;
  double elapsed() const { return std::chrono::duration<double>(Clock::now() - t0).count(); }
  /* Calls the progress callback; true when it asked to stop. */
  bool cb(int code) {
    t->dinf[D_OPTIMIZER_TIME] = elapsed();
    if (!stopped && t->callback &&
        t->callback(t, t->callbackhandle, code, t->dinf, t->iinf, t->liinf) != 0) {
      stopped = true;
      t->print(STREAM_LOG, "Optimizer stopped by the callback.\n");
    }
    return stopped;
  }
};

/* A bound pair with its finite sides. */
struct Bnd { bool lo, up; double l, u; };
Bnd bnd(int bk, double bl, double bu) {
  Bnd b;
  b.l = bl; b.u = bk == BK_FX ? bl : bu;
  b.lo = (bk == BK_LO || bk == BK_FX || bk == BK_RA) && b.l > -MSK_INFINITY;
  b.up = (bk == BK_UP || bk == BK_FX || bk == BK_RA) && b.u < MSK_INFINITY;
  return b;
}
bool isint(const Task *t, int j) { return j < (int)t->vartype.size() && t->vartype[j] == VT_INT; }
Bnd rowbnd(const Task *t, int i) { return bnd(t->bkc[i], t->blc[i], t->buc[i]); }
Bnd colbnd(const Task *t, int j) { return bnd(t->bkx[j], t->blx[j], t->bux[j]); }

/* Splits a dual value d of a lower/upper pair into (lower, upper) by the sign convention. */
void split(double d, int sgn, double &lo, double &up) {
  if (sgn * d >= 0) { lo = d; up = 0; } else { lo = 0; up = -d; }
}

/* Symmetric matrix entries (k >= l) of a weighted symmat sum plus block triplets. */
typedef std::map<IJ, double> SymEntries;
void addbar(const Task *t, const BarTerm *bt, const SymEntries *blk, SymEntries &out) {
  if (bt)
    for (size_t q = 0; q < bt->mat.size(); ++q) {
      if (bt->mat[q] < 0 || bt->mat[q] >= (MSKint64t)t->symmat.size()) continue;
      const SymMat &S = t->symmat[bt->mat[q]];
      for (size_t e = 0; e < S.val.size(); ++e) {
        int k = std::max(S.subi[e], S.subj[e]), l = std::min(S.subi[e], S.subj[e]);
        out[IJ(k, l)] += bt->w[q] * S.val[e];
      }
    }
  if (blk)
    for (auto &kv : *blk) {
      int k = std::max(kv.first.first, kv.first.second), l = std::min(kv.first.first, kv.first.second);
      out[IJ(k, l)] += kv.second;
    }
}

void setstatus(Task *t, int which, int prosta, int solsta) {
  Solution &s = t->sol[which];
  s.defined = true; s.prosta = prosta; s.solsta = solsta;
  int at = I_SOL_BAS_PROSTA + (which == SOL_BAS ? 0 : which == SOL_ITG ? 2 : 4);  /* bas, itg, itr */
  t->iinf[at] = prosta; t->iinf[at + 1] = solsta;
}

/* ------------------------------------------------------------------------------------------------ */
/* Linear problems: GLPK */

int glpk_log(void *info, const char *s) {
  ((Task *)info)->print(STREAM_LOG, "%s", s);
  return 1; /* never to the terminal */
}
/* Routes GLPK's terminal output to the log stream while it lives. */
struct GlpkLog {
  explicit GlpkLog(Task *t) { glp_term_out(GLP_ON); glp_term_hook(glpk_log, t); }
  ~GlpkLog() { glp_term_hook(nullptr, nullptr); }
};

/* The GLPK problem: rows 1..m are the constraints, rows m+1.. fix members of zero cones at 0. */
glp_prob *glpk_build(Task *t, const std::vector<int> &zerorow) {
  int m = t->numcon(), n = t->numvar(), mz = (int)zerorow.size();
  glp_prob *P = glp_create_prob();
  glp_set_obj_dir(P, t->sense == SENSE_MAXIMIZE ? GLP_MAX : GLP_MIN);
  glp_set_obj_coef(P, 0, t->cfix);
  if (m + mz > 0) glp_add_rows(P, m + mz);
  if (n > 0) glp_add_cols(P, n);
  auto type = [](const Bnd &b) {
    return b.lo && b.up ? (b.l == b.u ? GLP_FX : GLP_DB) : b.lo ? GLP_LO : b.up ? GLP_UP : GLP_FR;
  };
  std::vector<int> ind(n + 1); std::vector<double> val(n + 1);
  for (int i = 0; i < m; ++i) {
    Bnd b = rowbnd(t, i);
    glp_set_row_bnds(P, i + 1, type(b), b.lo ? b.l : 0, b.up ? b.u : 0);
    int len = 0;
    for (auto &kv : t->arow[i])
      if (kv.second != 0) { ++len; ind[len] = kv.first + 1; val[len] = kv.second; }
    glp_set_mat_row(P, i + 1, len, ind.data(), val.data());
  }
  for (int r = 0; r < mz; ++r) {
    glp_set_row_bnds(P, m + r + 1, GLP_FX, 0, 0);
    ind[1] = zerorow[r] + 1; val[1] = 1;
    glp_set_mat_row(P, m + r + 1, 1, ind.data(), val.data());
  }
  for (int j = 0; j < n; ++j) {
    Bnd b = colbnd(t, j);
    if (isint(t, j)) { b.l = std::ceil(b.l); b.u = std::floor(b.u); }  /* GLPK wants integral bounds */
    glp_set_col_bnds(P, j + 1, type(b), b.lo ? b.l : 0, b.up ? b.u : 0);
    glp_set_obj_coef(P, j + 1, t->c[j]);
    if (isint(t, j)) glp_set_col_kind(P, j + 1, GLP_IV);
  }
  return P;
}

/* Bounds of GLPK variable q (1..M rows, M+1.. columns). */
Bnd glpk_bnd(glp_prob *P, int q) {
  int M = glp_get_num_rows(P);
  int ty = q <= M ? glp_get_row_type(P, q) : glp_get_col_type(P, q - M);
  Bnd b;
  b.lo = ty == GLP_LO || ty == GLP_DB || ty == GLP_FX;
  b.up = ty == GLP_UP || ty == GLP_DB || ty == GLP_FX;
  b.l = q <= M ? glp_get_row_lb(P, q) : glp_get_col_lb(P, q - M);
  b.u = q <= M ? glp_get_row_ub(P, q) : glp_get_col_ub(P, q - M);
  return b;
}

/* Primal unboundedness: the ray along nonbasic variable k and the column of the simplex table. */
bool glpk_ray(Task *t, glp_prob *P, Solution &s) {
  int k = glp_get_unbnd_ray(P), M = glp_get_num_rows(P), n = t->numvar();
  if (k <= 0 || k > M + n || M == 0) return false;
  std::vector<int> ind(M + 1); std::vector<double> val(M + 1), d(M + n + 1, 0.0);
  int len = glp_eval_tab_col(P, k, ind.data(), val.data());
  d[k] = 1;
  for (int q = 1; q <= len; ++q) d[ind[q]] = val[q];
  double big = 0;
  for (double x : d) big = std::max(big, std::fabs(x));
  for (int dir = 1; dir >= -1; dir -= 2) {
    bool ok = true;
    double obj = 0;
    for (int q = 1; q <= M + n && ok; ++q) {
      double x = dir * d[q] / big;
      Bnd b = glpk_bnd(P, q);
      if ((x > 1e-9 && b.up) || (x < -1e-9 && b.lo)) ok = false;
      if (q > M) obj += t->c[q - M - 1] * x;
    }
    if (!ok || (t->sense == SENSE_MAXIMIZE ? obj <= 1e-9 : obj >= -1e-9)) continue;
    for (int j = 0; j < n; ++j) s.xx[j] = std::fabs(d[M + j + 1]) > 1e-12 * big ? dir * d[M + j + 1] / big : 0.0;
    activity(t, s, s.xc);
    return true;
  }
  return false;
}

/* Primal infeasibility: dual simplex on the problem with zero objective; the row of the simplex
 * table of the basic variable that cannot be made feasible gives the Farkas weights of the rows. */
bool glpk_farkas(Task *t, glp_prob *P, int m, const std::vector<int> &zerorow, int sgn, Solution &s) {
  int M = glp_get_num_rows(P), n = t->numvar();
  if (M == 0) return false;
  glp_prob *Q = glp_create_prob();
  glp_copy_prob(Q, P, GLP_OFF);
  for (int j = 0; j <= n; ++j) glp_set_obj_coef(Q, j, 0);
  glp_std_basis(Q);
  glp_smcp sp; glp_init_smcp(&sp);
  sp.msg_lev = GLP_MSG_ERR; sp.meth = GLP_DUAL; sp.presolve = GLP_OFF;
  bool found = false;
  if (glp_simplex(Q, &sp) == 0 && glp_get_status(Q) == GLP_NOFEAS) {
    int k = glp_get_unbnd_ray(Q);
    if (k > 0 && k <= M + n) {
      std::vector<int> ind(M + n + 1); std::vector<double> val(M + n + 1), w(M + 1, 0.0);
      int len = glp_eval_tab_row(Q, k, ind.data(), val.data());
      if (k <= M) w[k] = 1;
      for (int q = 1; q <= len; ++q) if (ind[q] <= M) w[ind[q]] = -val[q];
      /* v_rows = w, v_cols = -A'w; pick the sign with inf over the bounds of v'z finite and > 0 */
      std::vector<double> vc(n + 1, 0.0);
      for (int r = 1; r <= M; ++r) {
        if (w[r] == 0) continue;
        if (r <= m) { for (auto &kv : t->arow[r - 1]) vc[kv.first + 1] -= kv.second * w[r]; }
        else vc[zerorow[r - m - 1] + 1] -= w[r];
      }
      for (int dir = 1; dir >= -1 && !found; dir -= 2) {
        double inf = 0; bool fin = true;
        for (int q = 1; q <= M + n && fin; ++q) {
          double v = dir * (q <= M ? w[q] : vc[q - M]);
          if (std::fabs(v) < 1e-12) continue;
          Bnd b = glpk_bnd(P, q);
          if (v > 0) { if (b.lo) inf += v * b.l; else fin = false; }
          else { if (b.up) inf += v * b.u; else fin = false; }
        }
        if (!fin || inf <= 1e-9) continue;
        found = true;
        for (int i = 0; i < m; ++i) {
          double y = dir * w[i + 1];
          s.y[i] = sgn * y;
          split(sgn * y, sgn, s.slc[i], s.suc[i]);
        }
        for (size_t r = 0; r < zerorow.size(); ++r) s.snx[zerorow[r]] += sgn * dir * w[m + r + 1];
        for (int j = 0; j < n; ++j) split(sgn * dir * vc[j + 1], sgn, s.slx[j], s.sux[j]);
      }
    }
  }
  glp_delete_prob(Q);
  return found;
}

/* Fills the basic solution from an optimal (or other) simplex basis. */
void glpk_basic(Task *t, glp_prob *P, int m, const std::vector<int> &zerorow, int sgn, Solution &s) {
  int n = t->numvar();
  auto key = [](int st) {
    switch (st) { case GLP_BS: return (int)SK_BAS; case GLP_NL: return (int)SK_LOW; case GLP_NU: return (int)SK_UPR;
                  case GLP_NF: return (int)SK_SUPBAS; case GLP_NS: return (int)SK_FIX; }
    return (int)SK_UNK;
  };
  for (int i = 0; i < m; ++i) {
    s.skc[i] = key(glp_get_row_stat(P, i + 1));
    s.xc[i] = glp_get_row_prim(P, i + 1);
    s.y[i] = glp_get_row_dual(P, i + 1);
    split(s.y[i], sgn, s.slc[i], s.suc[i]);
  }
  for (size_t r = 0; r < zerorow.size(); ++r) s.snx[zerorow[r]] += glp_get_row_dual(P, m + (int)r + 1);
  for (int j = 0; j < n; ++j) {
    s.skx[j] = key(glp_get_col_stat(P, j + 1));
    s.xx[j] = glp_get_col_prim(P, j + 1);
    split(glp_get_col_dual(P, j + 1), sgn, s.slx[j], s.sux[j]);
  }
}

struct MioInfo { Run *run; int nint = 0; int calls = 0; };

void mio_cb(glp_tree *T, void *info) {
  MioInfo *mi = (MioInfo *)info;
  Task *t = mi->run->t;
  int reason = glp_ios_reason(T), code;
  if (reason == GLP_IBINGO) { ++mi->nint; code = CB_NEW_INT_MIO; }
  else if (reason == GLP_ISELECT) code = CB_IM_MIO;
  else return;
  int a = 0, nn = 0, tt = 0;
  glp_ios_tree_size(T, &a, &nn, &tt);
  t->iinf[I_MIO_NUM_ACTIVE_NODES] = a;
  t->iinf[I_MIO_NUM_INT_SOLUTIONS] = mi->nint;
  t->dinf[D_MIO_TIME] = mi->run->elapsed();
  ++mi->calls;
  if (mi->run->cb(code)) glp_ios_terminate(T);
}

int solve_linear(Run &run, int *trm) {
  Task *t = run.t;
  int m = t->numcon(), n = t->numvar(), sgn = t->sense == SENSE_MAXIMIZE ? -1 : 1;
  std::vector<int> zerorow;
  for (auto &k : t->cones)
    if (k.type == CT_ZERO) for (int j : k.sub) zerorow.push_back(j);
  int nint = 0;
  for (int j = 0; j < n; ++j) nint += isint(t, j);

  glp_prob *P = glpk_build(t, zerorow);
  GlpkLog glog(t);

  if (nint > 0) {
    t->iinf[I_MIO_NUMINT] = nint; t->iinf[I_MIO_NUMVAR] = n; t->iinf[I_MIO_NUMCON] = m;
    t->print(STREAM_LOG, "Mixed-integer optimizer (GLPK branch and cut): %d integer variables.\n", nint);
    if (run.cb(CB_BEGIN_MIO)) { glp_delete_prob(P); return 0; }
    MioInfo mi; mi.run = &run;
    glp_iocp ip; glp_init_iocp(&ip);
    ip.msg_lev = GLP_MSG_ON; ip.presolve = GLP_ON; ip.cb_func = mio_cb; ip.cb_info = &mi;
    double tm = run.elapsed();
    int ret = glp_intopt(P, &ip);
    t->dinf[D_MIO_TIME] = run.elapsed() - tm;
    if (!run.stopped && mi.calls == 0) run.cb(CB_IM_MIO);
    if (run.stopped || ret == GLP_ESTOP) {
      run.stopped = true; glp_delete_prob(P); return 0;
    }
    t->sizesol(SOL_ITG);
    Solution &s = t->sol[SOL_ITG];
    int st = glp_mip_status(P), prosta = PRO_UNKNOWN, solsta = SOLSTA_UNKNOWN;
    if (ret == GLP_ENOPFS || (ret == 0 && st == GLP_NOFEAS)) prosta = PRO_PRIM_INFEAS;
    else if (ret == GLP_ENODFS) prosta = PRO_PRIM_INFEAS_OR_UNBOUNDED;
    else if (st == GLP_OPT) { prosta = PRO_PRIM_FEAS; solsta = SOLSTA_INTEGER_OPTIMAL; }
    else if (st == GLP_FEAS) { prosta = PRO_PRIM_FEAS; solsta = SOLSTA_PRIM_FEAS; }
    if (ret == GLP_ETMLIM) *trm = MSK_RES_TRM_MAX_TIME;
    else if (ret == GLP_EMIPGAP) *trm = MSK_RES_OK;
    else if (ret != 0 && ret != GLP_ENOPFS && ret != GLP_ENODFS) *trm = MSK_RES_TRM_NUMERICAL_PROBLEM;
    if (st == GLP_OPT || st == GLP_FEAS) {
      mi.nint = std::max(mi.nint, 1);
      for (int j = 0; j < n; ++j) {
        s.xx[j] = glp_mip_col_val(P, j + 1);
        Bnd b = colbnd(t, j);
        s.skx[j] = b.lo && b.up && b.l == b.u ? SK_FIX : b.lo && std::fabs(s.xx[j] - b.l) <= 1e-9 * (1 + std::fabs(b.l)) ? SK_LOW
                 : b.up && std::fabs(s.xx[j] - b.u) <= 1e-9 * (1 + std::fabs(b.u)) ? SK_UPR : SK_SUPBAS;
      }
      for (int i = 0; i < m; ++i) {
        s.xc[i] = glp_mip_row_val(P, i + 1);
        Bnd b = rowbnd(t, i);
        s.skc[i] = b.lo && b.up && b.l == b.u ? SK_FIX : b.lo && std::fabs(s.xc[i] - b.l) <= 1e-9 * (1 + std::fabs(b.l)) ? SK_LOW
                 : b.up && std::fabs(s.xc[i] - b.u) <= 1e-9 * (1 + std::fabs(b.u)) ? SK_UPR : SK_SUPBAS;
      }
      t->dinf[D_MIO_OBJ_INT] = t->dinf[D_ITG_PRIMAL_OBJ] = glp_mip_obj_val(P);
    }
    t->iinf[I_MIO_NUM_INT_SOLUTIONS] = mi.nint;
    setstatus(t, SOL_ITG, prosta, solsta);
    glp_delete_prob(P);
    run.cb(CB_END_MIO);
    return 0;
  }

  t->iinf[I_SIM_NUMCON] = m; t->iinf[I_SIM_NUMVAR] = n;
  t->print(STREAM_LOG, "Primal simplex optimizer (GLPK).\n");
  if (run.cb(CB_BEGIN_PRIMAL_SIMPLEX)) { glp_delete_prob(P); return 0; }
  glp_smcp sp; glp_init_smcp(&sp);
  sp.msg_lev = GLP_MSG_ON; sp.presolve = GLP_OFF; sp.meth = GLP_PRIMAL; sp.it_lim = 100;
  double tm = run.elapsed();
  int ret;
  for (;;) { /* run in slices of iterations so that the callback is called in between */
    ret = glp_simplex(P, &sp);
    t->iinf[I_SIM_PRIMAL_ITER] = glp_get_it_cnt(P);
    t->dinf[D_SIM_OBJ] = glp_get_obj_val(P);
    t->dinf[D_SIM_TIME] = t->dinf[D_SIM_PRIMAL_TIME] = run.elapsed() - tm;
    if (run.cb(CB_PRIMAL_SIMPLEX) || ret != GLP_EITLIM) break;
  }
  if (run.stopped) { glp_delete_prob(P); return 0; }

  t->sizesol(SOL_BAS);
  Solution &s = t->sol[SOL_BAS];
  int st = glp_get_status(P), prosta = PRO_UNKNOWN, solsta = SOLSTA_UNKNOWN;
  if (ret != 0) {
    *trm = MSK_RES_TRM_NUMERICAL_PROBLEM;
    t->print(STREAM_LOG, "GLPK simplex failed (code %d).\n", ret);
  } else if (st == GLP_OPT) {
    prosta = PRO_PRIM_AND_DUAL_FEAS; solsta = SOLSTA_OPTIMAL;
    glpk_basic(t, P, m, zerorow, sgn, s);
    t->dinf[D_BAS_PRIMAL_OBJ] = glp_get_obj_val(P);
    t->dinf[D_BAS_DUAL_OBJ] = dualobj(t, s);
  } else if (st == GLP_NOFEAS) {
    prosta = PRO_PRIM_INFEAS;
    if (glpk_farkas(t, P, m, zerorow, sgn, s)) solsta = SOLSTA_PRIM_INFEAS_CER;
  } else if (st == GLP_UNBND) {
    prosta = PRO_DUAL_INFEAS;
    if (glpk_ray(t, P, s)) solsta = SOLSTA_DUAL_INFEAS_CER;
  } else {
    glpk_basic(t, P, m, zerorow, sgn, s);
    if (glp_get_prim_stat(P) == GLP_FEAS) { prosta = PRO_PRIM_FEAS; solsta = SOLSTA_PRIM_FEAS; }
  }
  setstatus(t, SOL_BAS, prosta, solsta);
  glp_delete_prob(P);
  run.cb(CB_END_PRIMAL_SIMPLEX);
  return 0;
}

/* ------------------------------------------------------------------------------------------------ */
/* Continuous conic problems: DSDP.
 * v = (x, lower triangle of each Xbar_j packed column by column). Equalities E v = e (fixed
 * rows and variables, members of zero cones) are eliminated: v = v0 + N z (Gaussian elimination); DSDP
 * maximizes b'z (b = -c for minimize, c for maximize) over the LP rows s (a'v - beta) >= 0 and the
 * PSD blocks (cones as arrow matrices, Xbar_j as itself). */

enum { OW_ROWLO, OW_ROWUP, OW_VARLO, OW_VARUP, OW_ROWEQ, OW_VAREQ, OW_ZERO };
typedef std::vector<std::pair<int, double>> Sparse;

struct LPRow { int owner, idx; double s, beta; const Sparse *a; };
struct EqRow { int owner, idx; double e; const Sparse *a; };
struct Term { int k, l, v; double coef; int pidx() const { return k * (k + 1) / 2 + l; } };  /* entry (k,l) += coef v */
struct Block { int dim, cone = -1, barvar = -1; std::vector<Term> terms; };

/* Smallest eigenvalue of a packed (row-major lower) symmetric matrix, and its eigenvector if u. */
double mineig(int d, const std::vector<double> &packed, std::vector<double> *u) {
  std::vector<double> a(d * d), w(d), work(1);
  for (int k = 0; k < d; ++k)
    for (int l = 0; l <= k; ++l) a[k + d * l] = a[l + d * k] = packed[k * (k + 1) / 2 + l];
  int lwork = -1, info = 0;
  const char *job = u ? "V" : "N";
  dsyev_(job, "L", &d, a.data(), &d, w.data(), work.data(), &lwork, &info);
  lwork = std::max(1, (int)work[0]); work.resize(lwork);
  dsyev_(job, "L", &d, a.data(), &d, w.data(), work.data(), &lwork, &info);
  if (u) u->assign(a.begin(), a.begin() + d);
  return info == 0 ? w[0] : -HUGE_VAL;
}

struct Conic {
  Task *t; int sgn, n, nv = 0;
  std::vector<int> boff;
  std::vector<double> obj;                 /* objective over v */
  std::vector<Sparse> rowf, varf;          /* row forms over v, unit forms of x_j */
  std::vector<LPRow> lp;
  std::vector<EqRow> eq;
  std::vector<Block> blk;
  /* elimination of the equalities: v = v0 + N z, Nrow[i] = the nonzeros (k, N_ik) of row i */
  int p = 0, nz = 0;
  std::vector<double> v0;
  std::vector<Sparse> Nrow;
  /* per pivot, in order: its variable, the reduced row, its right-hand side, and the
   * combination of equalities that gave it (reduced row = sum_i cmb[i] E_i) */
  std::vector<int> piv;
  std::vector<std::map<int, double>> red, cmb;
  std::vector<double> rede;

  int vid(int j, int k, int l) const { int d = t->barvardim[j]; return boff[j] + l * d - l * (l - 1) / 2 + (k - l); }

  void build() {
    int m = t->numcon();
    n = t->numvar(); sgn = t->sense == SENSE_MAXIMIZE ? -1 : 1;
    nv = n;
    for (int j = 0; j < t->numbarvar(); ++j) { boff.push_back(nv); nv += t->barvardim[j] * (t->barvardim[j] + 1) / 2; }
    obj.assign(nv, 0.0);
    for (int j = 0; j < n; ++j) obj[j] = t->c[j];
    for (int j = 0; j < t->numbarvar(); ++j) {
      SymEntries e;
      auto it = t->barc.find(j); auto ib = t->barcblk.find(j);
      addbar(t, it == t->barc.end() ? nullptr : &it->second, ib == t->barcblk.end() ? nullptr : &ib->second, e);
      for (auto &kv : e)
        if (kv.first.first < t->barvardim[j])
          obj[vid(j, kv.first.first, kv.first.second)] += kv.second * (kv.first.first == kv.first.second ? 1 : 2);
    }
    rowf.resize(m);
    std::vector<std::map<int, double>> rows(m);
    for (int i = 0; i < m; ++i) for (auto &kv : t->arow[i]) rows[i][kv.first] += kv.second;
    std::map<IJ, SymEntries> bar;
    for (auto &kv : t->bara) addbar(t, &kv.second, nullptr, bar[kv.first]);
    for (auto &kv : t->barablk) addbar(t, nullptr, &kv.second, bar[kv.first]);
    for (auto &kv : bar) {
      int i = kv.first.first, j = kv.first.second;
      if (i >= m || j >= t->numbarvar()) continue;
      for (auto &e : kv.second)
        if (e.first.first < t->barvardim[j])
          rows[i][vid(j, e.first.first, e.first.second)] += e.second * (e.first.first == e.first.second ? 1 : 2);
    }
    for (int i = 0; i < m; ++i)
      for (auto &kv : rows[i]) if (kv.second != 0) rowf[i].push_back(kv);
    varf.resize(n);
    for (int j = 0; j < n; ++j) varf[j].push_back({j, 1.0});
    for (int i = 0; i < m; ++i) {
      Bnd b = rowbnd(t, i);
      if (b.lo && b.up && b.l == b.u) eq.push_back({OW_ROWEQ, i, b.l, &rowf[i]});
      else {
        if (b.lo) lp.push_back({OW_ROWLO, i, 1.0, b.l, &rowf[i]});
        if (b.up) lp.push_back({OW_ROWUP, i, -1.0, b.u, &rowf[i]});
      }
    }
    for (int j = 0; j < n; ++j) {
      Bnd b = colbnd(t, j);
      if (b.lo && b.up && b.l == b.u) eq.push_back({OW_VAREQ, j, b.l, &varf[j]});
      else {
        if (b.lo) lp.push_back({OW_VARLO, j, 1.0, b.l, &varf[j]});
        if (b.up) lp.push_back({OW_VARUP, j, -1.0, b.u, &varf[j]});
      }
    }
    for (int q = 0; q < t->numcone(); ++q) {
      const Cone &k = t->cones[q];
      int pm = (int)k.sub.size();
      if (k.type == CT_ZERO) { for (int j : k.sub) eq.push_back({OW_ZERO, j, 0.0, &varf[j]}); continue; }
      if (pm == 0) continue;
      Block B; B.cone = q;
      if (k.type == CT_QUAD) {
        B.dim = pm;
        for (int d = 0; d < pm; ++d) B.terms.push_back({d, d, k.sub[0], 1.0});
        for (int d = 1; d < pm; ++d) B.terms.push_back({d, 0, k.sub[d], 1.0});
      } else {
        B.dim = pm == 1 ? 1 : std::max(pm - 1, 2);
        B.terms.push_back({0, 0, k.sub[0], 2.0});
        for (int d = 1; d < B.dim; ++d) B.terms.push_back({d, d, k.sub[1], 1.0});
        for (int d = 1; d + 1 < pm; ++d) B.terms.push_back({d, 0, k.sub[d + 1], 1.0});
      }
      blk.push_back(B);
    }
    for (int j = 0; j < t->numbarvar(); ++j) {
      Block B; B.barvar = j; B.dim = t->barvardim[j];
      for (int l = 0; l < B.dim; ++l)
        for (int k = l; k < B.dim; ++k) B.terms.push_back({k, l, vid(j, k, l), 1.0});
      blk.push_back(B);
    }
  }

  /* Gaussian elimination of E v = e (threshold pivoting, sparse rows); false when the
   * equalities are inconsistent, with w the weights of a combination 0 = w'e != 0. */
  bool eliminate(std::vector<double> &w) {
    p = (int)eq.size();
    std::vector<int> order(nv, -1), cnt(nv, 0);
    for (auto &e : eq) for (auto &a : *e.a) cnt[a.first]++;
    double emax = 0;
    for (auto &e : eq) emax = std::max(emax, std::fabs(e.e));
    for (int i = 0; i < p; ++i) {
      std::map<int, double> r, c{{i, 1.0}};
      double rhs = eq[i].e, scale = 0;
      for (auto &a : *eq[i].a) r[a.first] += a.second;
      for (auto &a : r) scale = std::max(scale, std::fabs(a.second));
      for (size_t k = 0; k < piv.size(); ++k) {
        auto it = r.find(piv[k]);
        if (it == r.end()) continue;
        double f = it->second / red[k].at(piv[k]);
        for (auto &a : red[k]) r[a.first] -= f * a.second;
        r.erase(piv[k]);
        rhs -= f * rede[k];
        for (auto &a : cmb[k]) c[a.first] -= f * a.second;
      }
      double big = 0;
      for (auto it = r.begin(); it != r.end();)
        if (std::fabs(it->second) <= 1e-12 * scale) it = r.erase(it); else { big = std::max(big, std::fabs(it->second)); ++it; }
      if (big <= 1e-10 * scale || r.empty()) {           /* dependent row */
        if (std::fabs(rhs) <= 1e-9 * (1 + emax)) continue;
        double cm = 0;
        for (auto &a : c) cm = std::max(cm, std::fabs(a.second));
        w.assign(p, 0.0);
        for (auto &a : c) w[a.first] = (rhs > 0 ? 1 : -1) * a.second / cm;
        return false;
      }
      int best = -1;
      for (auto &a : r)   /* among the large entries, the variable in the fewest equalities */
        if (std::fabs(a.second) >= 0.1 * big && (best < 0 || cnt[a.first] < cnt[best])) best = a.first;
      order[best] = (int)piv.size();
      piv.push_back(best); red.push_back(r); rede.push_back(rhs); cmb.push_back(c);
    }
    /* free variables are z; pivots by back substitution */
    std::vector<int> zid(nv, -1);
    nz = 0;
    for (int i = 0; i < nv; ++i) if (order[i] < 0) zid[i] = nz++;
    v0.assign(nv, 0.0);
    Nrow.assign(nv, Sparse());
    for (int i = 0; i < nv; ++i) if (zid[i] >= 0) Nrow[i].push_back({zid[i], 1.0});
    for (int k = (int)piv.size() - 1; k >= 0; --k) {
      int pv = piv[k];
      double a0 = red[k].at(pv), c0 = rede[k] / a0;
      std::map<int, double> ex;
      for (auto &a : red[k]) {
        if (a.first == pv) continue;
        double f = -a.second / a0;
        c0 += f * v0[a.first];
        for (auto &e : Nrow[a.first]) ex[e.first] += f * e.second;
      }
      v0[pv] = c0;
      for (auto &e : ex) if (e.second != 0) Nrow[pv].push_back(e);
    }
    return true;
  }
  /* lambda with E' lambda = g, exact on the pivot columns */
  std::vector<double> eqmult(std::vector<double> g) const {
    std::vector<double> lam(p, 0.0);
    for (size_t k = 0; k < piv.size(); ++k) {
      double mu = g[piv[k]] / red[k].at(piv[k]);
      for (auto &a : red[k]) g[a.first] -= a.second * mu;
      for (auto &a : cmb[k]) lam[a.first] += a.second * mu;
    }
    return lam;
  }

  /* a'v over z: the coefficients of z and the constant a'v0 */
  void toz(const Sparse &a, std::map<int, double> &co, double &c0) const {
    co.clear(); c0 = 0;
    double big = 0;
    for (auto &e : a) {
      big = std::max(big, std::fabs(e.second));
      c0 += e.second * v0[e.first];
      for (auto &n : Nrow[e.first]) co[n.first] += e.second * n.second;
    }
    for (auto it = co.begin(); it != co.end();)
      if (std::fabs(it->second) <= 1e-12 * big) it = co.erase(it); else ++it;
  }

  /* Dual values from LP multipliers mu and block matrices Z (packed row-major lower). With
   * withobj the objective enters (optimality), else the Farkas form (certificate). Returns the
   * residual of the stationarity and the dual objective (min form, without cfix). */
  void duals(const std::vector<double> &mu, const std::vector<std::vector<double>> &Z, bool withobj,
             Solution &s, double &resid, double &dobj) const {
    std::vector<double> h(nv, 0.0);
    if (withobj) for (int i = 0; i < nv; ++i) h[i] = -sgn * obj[i];   /* b */
    dobj = 0;
    for (size_t q = 0; q < lp.size(); ++q) {
      for (auto &e : *lp[q].a) h[e.first] += mu[q] * lp[q].s * e.second;
      dobj += mu[q] * lp[q].s * lp[q].beta;
    }
    for (size_t b = 0; b < blk.size(); ++b)
      for (auto &tm : blk[b].terms) h[tm.v] += Z[b][tm.pidx()] * tm.coef * (tm.k == tm.l ? 1 : 2);
    std::vector<double> g(nv);
    for (int i = 0; i < nv; ++i) g[i] = -h[i];
    std::vector<double> lam = eqmult(g);   /* b + sum mu s a + <Z, M> + E' lam = 0 */
    std::vector<double> res = h;
    for (int i = 0; i < p; ++i) for (auto &e : *eq[i].a) res[e.first] += lam[i] * e.second;
    resid = 0;
    for (double x : res) resid = std::max(resid, std::fabs(x));
    for (int i = 0; i < p; ++i) dobj += lam[i] * eq[i].e;
    /* map to the task's duals, scaled by the sense */
    for (size_t q = 0; q < lp.size(); ++q) {
      double v = sgn * mu[q];
      switch (lp[q].owner) {
        case OW_ROWLO: s.slc[lp[q].idx] += v; break;
        case OW_ROWUP: s.suc[lp[q].idx] += v; break;
        case OW_VARLO: s.slx[lp[q].idx] += v; break;
        case OW_VARUP: s.sux[lp[q].idx] += v; break;
      }
    }
    for (int i = 0; i < p; ++i) {
      double v = sgn * lam[i], lo, up;
      split(v, sgn, lo, up);
      if (eq[i].owner == OW_ROWEQ) { s.slc[eq[i].idx] += lo; s.suc[eq[i].idx] += up; }
      else if (eq[i].owner == OW_VAREQ) { s.slx[eq[i].idx] += lo; s.sux[eq[i].idx] += up; }
      else s.snx[eq[i].idx] += v;
    }
    for (size_t b = 0; b < blk.size(); ++b) {
      const Block &B = blk[b];
      if (B.barvar >= 0) {
        int d = B.dim;
        for (int l = 0; l < d; ++l)
          for (int k = l; k < d; ++k) s.bars[B.barvar][l * d - l * (l - 1) / 2 + (k - l)] = sgn * Z[b][k * (k + 1) / 2 + l];
      } else
        for (auto &tm : B.terms) s.snx[tm.v] += sgn * Z[b][tm.pidx()] * tm.coef * (tm.k == tm.l ? 1 : 2);
    }
    for (int i = 0; i < t->numcon(); ++i) s.y[i] = s.slc[i] - s.suc[i];
  }

  /* primal part from v */
  void primal(const std::vector<double> &v, Solution &s) const {
    for (int j = 0; j < n; ++j) s.xx[j] = v[j];
    for (int j = 0; j < t->numbarvar(); ++j)
      for (size_t q = 0; q < s.barx[j].size(); ++q) s.barx[j][q] = v[boff[j] + q];
    activity(t, s, s.xc);
  }
};

struct MonCtx { Run *run; Conic *cp; double b0; bool user = false; };

int dsdp_monitor(DSDP d, void *ctx) {
  MonCtx *mc = (MonCtx *)ctx;
  Task *t = mc->run->t;
  int it = 0; double pp = 0, dd = 0, rr = 0, mu = 0;
  DSDPGetIts(d, &it); DSDPGetPPObjective(d, &pp); DSDPGetDDObjective(d, &dd); DSDPGetR(d, &rr);
  DSDPGetBarrierParameter(d, &mu);
  double sg = mc->cp->sgn;
  double pobj = -sg * (dd + mc->b0) + t->cfix, dobj = -sg * (pp + mc->b0) + t->cfix;
  t->iinf[I_INTPNT_ITER] = it;
  t->dinf[D_INTPNT_PRIMAL_OBJ] = pobj; t->dinf[D_INTPNT_DUAL_OBJ] = dobj;
  t->dinf[D_INTPNT_TIME] = mc->run->elapsed();
  t->print(STREAM_LOG, "%3d  %+.8e  %+.8e  %.2e  %.2e\n", it, pobj, dobj, rr, mu);
  if (mc->run->cb(CB_CONIC)) { mc->user = true; DSDPSetConvergenceFlag(d, DSDP_USER_TERMINATION); }
  return 0;
}

int solve_conic(Run &run, int *trm) {
  Task *t = run.t;
  Conic cp; cp.t = t;
  cp.build();
  t->print(STREAM_LOG, "Conic interior-point optimizer (DSDP): %d scalar variables, %d LP rows, %d equalities, %d PSD blocks.\n",
           cp.nv, (int)cp.lp.size(), (int)cp.eq.size(), (int)cp.blk.size());
  if (run.cb(CB_BEGIN_CONIC)) return 0;
  t->sizesol(SOL_ITR);
  Solution &s = t->sol[SOL_ITR];
  double tm = run.elapsed();
  auto finish = [&](int prosta, int solsta) {
    setstatus(t, SOL_ITR, prosta, solsta);
    t->dinf[D_INTPNT_TIME] = run.elapsed() - tm;
    run.cb(CB_END_CONIC);
    return 0;
  };
  /* LP multipliers mu and block matrices Z as a Farkas certificate, if they are one */
  auto farkas = [&](std::vector<double> mu, std::vector<std::vector<double>> Z) {
    double big = 0, resid, dobj;
    for (double x : mu) big = std::max(big, std::fabs(x));
    for (auto &zb : Z) for (double x : zb) big = std::max(big, std::fabs(x));
    if (big == 0) return false;
    for (double &x : mu) x /= big;
    for (auto &zb : Z) for (double &x : zb) x /= big;
    cp.duals(mu, Z, false, s, resid, dobj);
    double rhs = 1;
    for (auto &r : cp.lp) rhs = std::max(rhs, std::fabs(r.beta));
    for (auto &e : cp.eq) rhs = std::max(rhs, std::fabs(e.e));
    if (resid <= 1e-6 && dobj > 1e-7 * rhs) return true;
    s = Solution(); t->sizesol(SOL_ITR);
    return false;
  };

  std::vector<double> w;
  if (!cp.eliminate(w)) {
    /* the equalities alone are inconsistent: their weights w are a Farkas certificate */
    t->print(STREAM_LOG, "The equality constraints are inconsistent.\n");
    for (int i = 0; i < cp.p; ++i) {
      double v = cp.sgn * w[i], lo, up;
      split(v, cp.sgn, lo, up);
      const EqRow &e = cp.eq[i];
      if (e.owner == OW_ROWEQ) { s.slc[e.idx] += lo; s.suc[e.idx] += up; }
      else if (e.owner == OW_VAREQ) { s.slx[e.idx] += lo; s.sux[e.idx] += up; }
      else s.snx[e.idx] += v;
    }
    for (int i = 0; i < t->numcon(); ++i) s.y[i] = s.slc[i] - s.suc[i];
    return finish(PRO_PRIM_INFEAS, SOLSTA_PRIM_INFEAS_CER);
  }
  int nz = cp.nz, nlp = (int)cp.lp.size(), nb = (int)cp.blk.size();
  std::vector<double> bv(cp.nv), bz(nz, 0.0); double b0;
  Sparse bs;
  for (int i = 0; i < cp.nv; ++i) { bv[i] = -cp.sgn * cp.obj[i]; if (bv[i] != 0) bs.push_back({i, bv[i]}); }
  std::map<int, double> bzm;
  cp.toz(bs, bzm, b0);
  for (auto &e : bzm) bz[e.first] = e.second;
  /* LP rows over z: c_r - A_r'z >= 0 with c_r = s (a'v0 - beta), A_r = -s a'N */
  std::vector<std::map<int, double>> lpco(nlp);
  std::vector<double> lpc(nlp);
  std::vector<char> active(nz, 0), lpused(nlp, 0), bused(nb, 0);
  for (int q = 0; q < nlp; ++q) {
    double c0;
    cp.toz(*cp.lp[q].a, lpco[q], c0);
    lpc[q] = cp.lp[q].s * (c0 - cp.lp[q].beta);
    for (auto &e : lpco[q]) active[e.first] = lpused[q] = 1;
  }
  /* blocks over z: the constant matrix and the coefficient matrix of each z_k */
  std::vector<std::vector<double>> bconst(nb);
  std::vector<std::map<int, std::map<int, double>>> bmat(nb);
  for (int b = 0; b < nb; ++b) {
    const Block &B = cp.blk[b];
    bconst[b].assign(B.dim * (B.dim + 1) / 2, 0.0);
    for (auto &tm : B.terms) {
      std::map<int, double> co; double c0;
      cp.toz(Sparse{{tm.v, tm.coef}}, co, c0);
      bconst[b][tm.pidx()] += c0;
      for (auto &e : co) { bmat[b][e.first][tm.pidx()] += e.second; active[e.first] = bused[b] = 1; }
    }
  }
  /* rows and blocks that the equalities made constant: kept, or a certificate of infeasibility */
  for (int q = 0; q < nlp; ++q)
    if (!lpused[q] && lpc[q] < -1e-9) {
      t->print(STREAM_LOG, "A bound is violated by the values that the equalities fix.\n");
      std::vector<double> mu(nlp, 0.0); mu[q] = 1;
      std::vector<std::vector<double>> Z(nb);
      for (int c = 0; c < nb; ++c) Z[c].assign(bconst[c].size(), 0.0);
      return finish(PRO_PRIM_INFEAS, farkas(mu, Z) ? SOLSTA_PRIM_INFEAS_CER : SOLSTA_UNKNOWN);
    }
  for (int b = 0; b < nb; ++b) {
    std::vector<double> u;
    if (!bused[b] && mineig(cp.blk[b].dim, bconst[b], &u) < -1e-9) {
      t->print(STREAM_LOG, "A cone is violated by the values that the equalities fix.\n");
      std::vector<std::vector<double>> Z(nb);
      for (int c = 0; c < nb; ++c) Z[c].assign(bconst[c].size(), 0.0);
      int d = cp.blk[b].dim;
      for (int k = 0; k < d; ++k) for (int l = 0; l <= k; ++l) Z[b][k * (k + 1) / 2 + l] = u[k] * u[l];
      return finish(PRO_PRIM_INFEAS, farkas(std::vector<double>(nlp, 0.0), Z) ? SOLSTA_PRIM_INFEAS_CER : SOLSTA_UNKNOWN);
    }
  }
  /* a direction that touches no constraint but changes the objective: unbounded */
  double bmax = 0;
  for (double x : bv) bmax = std::max(bmax, std::fabs(x));
  for (int k = 0; k < nz; ++k)
    if (!active[k] && std::fabs(bz[k]) > 1e-9 * (1 + bmax)) {
      std::vector<double> d(cp.nv);
      double big = 0;
      for (int i = 0; i < cp.nv; ++i)
        for (auto &e : cp.Nrow[i]) if (e.first == k) { d[i] = (bz[k] > 0 ? 1 : -1) * e.second; big = std::max(big, std::fabs(d[i])); }
      for (double &x : d) x /= big;
      cp.primal(d, s);
      t->print(STREAM_LOG, "The objective is unbounded along a direction free of constraints.\n");
      return finish(PRO_DUAL_INFEAS, SOLSTA_DUAL_INFEAS_CER);
    }

  std::vector<int> dk(nz, 0);
  int mm = 0;
  for (int k = 0; k < nz; ++k) if (active[k]) dk[k] = ++mm;
  bool dummy = mm == 0;   /* DSDP needs a variable: then one bounded variable that enters nowhere else */
  DSDP d;
  DSDPCreate(dummy ? 1 : mm, &d);
  for (int k = 0; k < nz; ++k) if (dk[k]) DSDPSetDualObjective(d, dk[k], bz[k]);
  if (dummy) {
    BCone bc;
    DSDPCreateBCone(d, &bc); BConeAllocateBounds(bc, 1);
    BConeSetLowerBound(bc, 1, -1.0); BConeSetUpperBound(bc, 1, 1.0);
  }
  /* LP cone in column format: column 0 is c, column k the coefficients of DSDP variable k.
   * DSDP keeps pointers to all these arrays: they live until DSDPDestroy. */
  LPCone lpcone = nullptr;
  std::vector<int> lpmap, ik, lrow; std::vector<double> lval;
  for (int q = 0; q < nlp; ++q) if (lpused[q]) lpmap.push_back(q);
  if (!lpmap.empty()) {
    std::vector<Sparse> col(mm + 1);
    for (int r = 0; r < (int)lpmap.size(); ++r) {
      int q = lpmap[r];
      if (lpc[q] != 0) col[0].push_back({r, lpc[q]});
      for (auto &e : lpco[q]) col[dk[e.first]].push_back({r, -cp.lp[q].s * e.second});
    }
    ik.push_back(0);
    for (auto &cc : col) { for (auto &e : cc) { lrow.push_back(e.first); lval.push_back(e.second); } ik.push_back((int)lrow.size()); }
    DSDPCreateLPCone(d, &lpcone);
    LPConeSetData(lpcone, (int)lpmap.size(), ik.data(), lrow.data(), lval.data());
  }
  SDPCone sdp = nullptr;
  std::vector<int> bmap;
  for (int b = 0; b < nb; ++b) if (bused[b]) bmap.push_back(b);
  std::vector<std::vector<int>> sind; std::vector<std::vector<double>> sval;
  if (!bmap.empty()) {
    DSDPCreateSDPCone(d, (int)bmap.size(), &sdp);
    size_t cnt = 0;
    for (int b : bmap) cnt += 1 + bmat[b].size();
    sind.reserve(cnt); sval.reserve(cnt);
    for (int r = 0; r < (int)bmap.size(); ++r) {
      int b = bmap[r], dim = cp.blk[b].dim;
      SDPConeSetBlockSize(sdp, r, dim);
      SDPConeSetSparsity(sdp, r, (int)bmat[b].size() + 1);
      auto put = [&](int var, const std::map<int, double> &m, double sign) {
        sind.emplace_back(); sval.emplace_back();
        for (auto &e : m) if (e.second != 0) { sind.back().push_back(e.first); sval.back().push_back(sign * e.second); }
        if (!sind.back().empty())
          SDPConeSetASparseVecMat(sdp, r, var, dim, 1.0, 0, sind.back().data(), sval.back().data(), (int)sind.back().size());
      };
      std::map<int, double> cm;
      for (size_t q = 0; q < bconst[b].size(); ++q) if (bconst[b][q] != 0) cm[(int)q] = bconst[b][q];
      put(0, cm, 1.0);
      for (auto &km : bmat[b]) put(dk[km.first], km.second, -1.0);   /* C - sum_k A_k z_k */
    }
  }
  MonCtx mc{&run, &cp, b0};
  DSDPSetMonitor(d, dsdp_monitor, &mc);
  DSDPSetGapTolerance(d, 1e-8);
  DSDPSetMaxIts(d, 500);
  DSDPReuseMatrix(d, 0);   /* a reused Schur matrix stalls blocks of different scale (reason -9) */
  t->print(STREAM_LOG, "ITE  PRIMAL OBJ        DUAL OBJ          R         MU\n");
  int info = DSDPSetup(d);
  if (info == 0) info = DSDPSolve(d);
  if (run.stopped || mc.user) { DSDPDestroy(d); run.stopped = true; return 0; }
  DSDPTerminationReason reason = CONTINUE_ITERATING;
  DSDPSolutionType stype = DSDP_PDUNKNOWN;
  if (info == 0) { DSDPStopReason(d, &reason); DSDPGetSolutionType(d, &stype); info = DSDPComputeX(d); }
  if (info != 0) {
    DSDPDestroy(d);
    t->print(STREAM_LOG, "DSDP failed (code %d).\n", info);
    *trm = MSK_RES_TRM_NUMERICAL_PROBLEM;
    return finish(PRO_UNKNOWN, SOLSTA_UNKNOWN);
  }
  int its = 0; DSDPGetIts(d, &its);
  t->iinf[I_INTPNT_ITER] = its;
  /* v = v0 + N z and the multipliers of the LP rows and blocks */
  std::vector<double> y(dummy ? 1 : mm), v(cp.v0);
  DSDPGetY(d, y.data(), (int)y.size());
  /* DSDP keeps y within artificial bounds: an iterate on them is no optimum */
  double ylo = 0, yup = 0; bool atbound = false;
  DSDPGetYBounds(d, &ylo, &yup);
  if (!dummy) for (double x : y) atbound |= x <= ylo * (1 - 1e-6) || x >= yup * (1 - 1e-6);
  if (!dummy)
    for (int i = 0; i < cp.nv; ++i)
      for (auto &e : cp.Nrow[i]) if (dk[e.first]) v[i] += e.second * y[dk[e.first] - 1];
  std::vector<double> mu(nlp, 0.0);
  if (lpcone) {
    double *x = nullptr; int nn = 0;
    LPConeGetXArray(lpcone, &x, &nn);
    for (int r = 0; r < nn && r < (int)lpmap.size(); ++r) mu[lpmap[r]] = x[r];
  }
  std::vector<std::vector<double>> Z(nb);
  for (int b = 0; b < nb; ++b) Z[b].assign(bconst[b].size(), 0.0);
  for (int r = 0; r < (int)bmap.size(); ++r) {
    double *x = nullptr; int nn = 0;
    SDPConeGetXArray(sdp, r, &x, &nn);
    for (int q = 0; q < nn && q < (int)Z[bmap[r]].size(); ++q) Z[bmap[r]][q] = x[q];
  }
  DSDPDestroy(d);
  t->print(STREAM_LOG, "DSDP stopped after %d iterations (reason %d, solution type %d).\n", its, (int)reason, (int)stype);

  /* largest (relative) violation of the constraints by x; homogeneous: right-hand sides 0 */
  auto viol = [&](const std::vector<double> &x, bool hom) {
    double worst = 0;
    for (int q = 0; q < nlp; ++q) {
      double a = 0, beta = hom ? 0 : cp.lp[q].beta;
      for (auto &e : *cp.lp[q].a) a += e.second * x[e.first];
      worst = std::max(worst, -cp.lp[q].s * (a - beta) / (1 + std::fabs(beta)));
    }
    for (auto &e : cp.eq) {
      double a = 0, rhs = hom ? 0 : e.e;
      for (auto &p : *e.a) a += p.second * x[p.first];
      worst = std::max(worst, std::fabs(a - rhs) / (1 + std::fabs(rhs)));
    }
    for (int b = 0; b < nb; ++b) {
      std::vector<double> M(bconst[b].size(), 0.0);
      for (auto &tm : cp.blk[b].terms) M[tm.pidx()] += tm.coef * x[tm.v];
      worst = std::max(worst, -mineig(cp.blk[b].dim, M, nullptr));
    }
    return worst;
  };
  if (atbound) t->print(STREAM_LOG, "The solution lies on DSDP's artificial bound %g on y: not optimal.\n", yup);
  if (reason == DSDP_CONVERGED && stype == DSDP_PDFEASIBLE && !atbound && viol(v, false) <= 1e-6) {
    double resid, dobj;
    cp.primal(v, s);
    cp.duals(mu, Z, true, s, resid, dobj);
    if (resid > 1e-6 * (1 + bmax)) t->print(STREAM_LOG, "Dual residual %.2e.\n", resid);
    t->dinf[D_ITR_PRIMAL_OBJ] = primalobj(t, s);
    t->dinf[D_ITR_DUAL_OBJ] = dualobj(t, s);
    return finish(PRO_PRIM_AND_DUAL_FEAS, SOLSTA_OPTIMAL);
  }
  /* otherwise: v - v0 may be an improving ray (unbounded), DSDP's X a Farkas certificate */
  std::vector<double> dv(cp.nv);
  double big = 0, gain = 0;
  for (int i = 0; i < cp.nv; ++i) { dv[i] = v[i] - cp.v0[i]; big = std::max(big, std::fabs(dv[i])); }
  if (big > 0) for (double &x : dv) x /= big;
  for (int i = 0; i < cp.nv; ++i) gain += bv[i] * dv[i];
  if (big > 0 && gain > 1e-9 * (1 + bmax) && viol(dv, true) <= 1e-6) {
    cp.primal(dv, s);
    return finish(PRO_DUAL_INFEAS, SOLSTA_DUAL_INFEAS_CER);
  }
  if (farkas(mu, Z)) return finish(PRO_PRIM_INFEAS, SOLSTA_PRIM_INFEAS_CER);
  if (stype == DSDP_INFEASIBLE) return finish(PRO_PRIM_INFEAS, SOLSTA_UNKNOWN);
  if (stype == DSDP_UNBOUNDED) return finish(PRO_DUAL_INFEAS, SOLSTA_UNKNOWN);
  /* not solved: the last iterate with unknown status */
  double resid, dobj;
  cp.primal(v, s);
  cp.duals(mu, Z, true, s, resid, dobj);
  switch (reason) {
    case DSDP_MAX_IT: *trm = MSK_RES_TRM_MAX_ITERATIONS; break;
    case DSDP_SMALL_STEPS: *trm = MSK_RES_TRM_STALL; break;
    case DSDP_UPPERBOUND: *trm = MSK_RES_TRM_OBJECTIVE_RANGE; break;
    case DSDP_CONVERGED: break;
    default: *trm = MSK_RES_TRM_NUMERICAL_PROBLEM;
  }
  return finish(PRO_UNKNOWN, SOLSTA_UNKNOWN);
}

/* A bound with lower > upper: y = slc - suc with slc = suc = 1 certifies infeasibility. */
bool crossed_bounds(Task *t, int which) {
  int sgn = t->sense == SENSE_MAXIMIZE ? -1 : 1;
  for (int i = 0; i < t->numcon(); ++i) {
    Bnd b = rowbnd(t, i);
    if (b.lo && b.up && b.l > b.u) {
      t->print(STREAM_LOG, "Constraint %d has lower bound %g above upper bound %g.\n", i, b.l, b.u);
      t->sizesol(which);
      if (which != SOL_ITG) { t->sol[which].slc[i] = t->sol[which].suc[i] = sgn; }
      setstatus(t, which, PRO_PRIM_INFEAS, which != SOL_ITG ? SOLSTA_PRIM_INFEAS_CER : SOLSTA_UNKNOWN);
      return true;
    }
  }
  for (int j = 0; j < t->numvar(); ++j) {
    Bnd b = colbnd(t, j);
    if (b.lo && b.up && b.l > b.u) {
      t->print(STREAM_LOG, "Variable %d has lower bound %g above upper bound %g.\n", j, b.l, b.u);
      t->sizesol(which);
      if (which != SOL_ITG) { t->sol[which].slx[j] = t->sol[which].sux[j] = sgn; }
      setstatus(t, which, PRO_PRIM_INFEAS, which != SOL_ITG ? SOLSTA_PRIM_INFEAS_CER : SOLSTA_UNKNOWN);
      return true;
    }
  }
  return false;
}

} // namespace

static int optimize(Task *t, int *trmcode) {
  int trm = MSK_RES_OK;
  for (int s = 0; s < NUM_SOL; ++s) { t->sol[s] = Solution(); }
  std::fill(t->dinf, t->dinf + NUM_DINF, 0.0);
  std::fill(t->iinf, t->iinf + NUM_IINF, 0);
  std::fill(t->liinf, t->liinf + NUM_LIINF, 0);
  Run run; run.t = t;

  int m = t->numcon(), n = t->numvar();
  int nint = 0, nq = 0, nexp = 0, npow = 0, nquad = 0;
  for (int j = 0; j < n; ++j) nint += isint(t, j);
  for (auto &k : t->cones) {
    if (k.type == CT_QUAD || k.type == CT_RQUAD) ++nquad;
    else if (k.type == CT_PEXP || k.type == CT_DEXP) ++nexp;
    else if (k.type == CT_PPOW || k.type == CT_DPOW) ++npow;
  }
  MSKint64t anz = 0, qnz = (MSKint64t)t->qobj.size();
  for (auto &r : t->arow) anz += (MSKint64t)r.size();
  int nqcon = 0;
  for (auto &kv : t->qcon) if (!kv.second.empty()) { ++nqcon; qnz += (MSKint64t)kv.second.size(); }
  nq = (int)(!t->qobj.empty()) + nqcon;
  bool conic = nquad + nexp + npow > 0 || t->numbarvar() > 0;
  t->iinf[I_RD_NUMCON] = t->iinf[I_OPT_NUMCON] = m;
  t->iinf[I_RD_NUMVAR] = t->iinf[I_OPT_NUMVAR] = n;
  t->iinf[I_RD_NUMCONE] = t->numcone();
  t->iinf[I_RD_NUMBARVAR] = t->numbarvar();
  t->iinf[I_RD_NUMINTVAR] = nint;
  t->iinf[I_RD_NUMQ] = nq;
  t->iinf[I_RD_PROTYPE] = conic && nq ? PT_MIXED : conic ? PT_CONIC : nqcon ? PT_QCQO : nq ? PT_QO : PT_LO;
  t->liinf[L_RD_NUMANZ] = anz;
  t->liinf[L_RD_NUMQNZ] = qnz;

  t->print(STREAM_LOG, "Problem\n  Constraints: %d\n  Variables: %d (%d integer)\n  Cones: %d\n  Semidefinite variables: %d\n  Objective sense: %s\n",
           m, n, nint, t->numcone(), t->numbarvar(), t->sense == SENSE_MAXIMIZE ? "maximize" : "minimize");
  if (!run.cb(CB_BEGIN_OPTIMIZER)) {
    const char *unsolved = nq ? "quadratic terms" : nexp ? "exponential cones" : npow ? "power cones"
                         : nint && conic ? "integer variables together with cones or semidefinite variables" : nullptr;
    if (unsolved)
      t->print(STREAM_LOG, "The stand-in optimizer does not solve problems with %s; no solution is produced.\n", unsolved);
    else if (!crossed_bounds(t, nint ? SOL_ITG : conic ? SOL_ITR : SOL_BAS))
      conic ? solve_conic(run, &trm) : solve_linear(run, &trm);
  }
  if (run.stopped) {
    for (int s = 0; s < NUM_SOL; ++s) t->sol[s] = Solution();
    for (int q = 0; q < 6; ++q) t->iinf[I_SOL_BAS_PROSTA + q] = 0;
    trm = MSK_RES_TRM_USER_CALLBACK;
  }
  t->dinf[D_OPTIMIZER_TIME] = run.elapsed();
  t->iinf[I_OPTIMIZE_RESPONSE] = trm;
  for (int s : {SOL_ITR, SOL_BAS, SOL_ITG})
    if (t->sol[s].defined)
      t->print(STREAM_LOG, "%s solution: problem status %s, solution status %s.\n",
               s == SOL_ITR ? "Interior" : s == SOL_BAS ? "Basic" : "Integer",
               prosta_names[t->sol[s].prosta], solsta_names[t->sol[s].solsta]);
  t->print(STREAM_LOG, "Optimizer terminated. Time: %.3f s.\n", t->dinf[D_OPTIMIZER_TIME]);
  if (!run.stopped) run.cb(CB_END_OPTIMIZER);
  *trmcode = trm;
  return MSK_RES_OK;
}

MSK_API rescode_t MSK_XX_optimizetrm(void *task, int *trmcode) {
  Task *t = (Task *)task;
  if (!t) return MSK_RES_ERR_NULL_TASK;
  int trm = MSK_RES_OK;
  try {
    int r = optimize(t, &trm);
    if (trmcode) *trmcode = trm;
    return (rescode_t)r;
  } catch (const std::bad_alloc &) {
    for (int s = 0; s < NUM_SOL; ++s) t->sol[s] = Solution();
    return (rescode_t)t->error(MSK_RES_ERR_SPACE, "Out of memory in optimize.");
  } catch (const std::exception &e) {
    for (int s = 0; s < NUM_SOL; ++s) t->sol[s] = Solution();
    return (rescode_t)t->error(MSK_RES_ERR_INTERNAL, "Internal error in optimize: %s.", e.what());
  }
}
