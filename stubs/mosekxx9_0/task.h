/* Stand-in for the native solver library libmosekxx9_0 (which cannot be had here).
 * Shared declarations: the environment, the task with all the data that is put into it, its
 * three solutions, and small helpers for errors and streams. The numeric codes are the ones the
 * C# enums of src/ carry. */
#pragma once
#include <cstdint>
#include <cstdarg>
#include <cstdio>
#include <string>
#include <vector>
#include <map>
#include "rescode.h"

#define MSK_API extern "C" __attribute__((visibility("default")))
#define MSK_INFINITY 1e30

typedef int32_t  MSKint32t;
typedef int64_t  MSKint64t;

enum { SOL_ITR = 0, SOL_BAS = 1, SOL_ITG = 2, NUM_SOL = 3 };
enum { BK_LO = 0, BK_UP = 1, BK_FX = 2, BK_FR = 3, BK_RA = 4 };
enum { SK_UNK = 0, SK_BAS = 1, SK_SUPBAS = 2, SK_LOW = 3, SK_UPR = 4, SK_FIX = 5, SK_INF = 6 };
enum { CT_QUAD = 0, CT_RQUAD = 1, CT_PEXP = 2, CT_DEXP = 3, CT_PPOW = 4, CT_DPOW = 5, CT_ZERO = 6 };
enum { PRO_UNKNOWN = 0, PRO_PRIM_AND_DUAL_FEAS = 1, PRO_PRIM_FEAS = 2, PRO_DUAL_FEAS = 3,
       PRO_PRIM_INFEAS = 4, PRO_DUAL_INFEAS = 5, PRO_PRIM_AND_DUAL_INFEAS = 6, PRO_ILL_POSED = 7,
       PRO_PRIM_INFEAS_OR_UNBOUNDED = 8 };
enum { SOLSTA_UNKNOWN = 0, SOLSTA_OPTIMAL = 1, SOLSTA_PRIM_FEAS = 2, SOLSTA_DUAL_FEAS = 3,
       SOLSTA_PRIM_AND_DUAL_FEAS = 4, SOLSTA_PRIM_INFEAS_CER = 5, SOLSTA_DUAL_INFEAS_CER = 6,
       SOLSTA_PRIM_ILLPOSED_CER = 7, SOLSTA_DUAL_ILLPOSED_CER = 8, SOLSTA_INTEGER_OPTIMAL = 9 };
enum { STREAM_LOG = 0, STREAM_MSG = 1, STREAM_ERR = 2, STREAM_WRN = 3, NUM_STREAM = 4 };
enum { VT_CONT = 0, VT_INT = 1 };
enum { SENSE_MINIMIZE = 0, SENSE_MAXIMIZE = 1 };
enum { NUM_DINF = 90, NUM_IINF = 101, NUM_LIINF = 13 };

/* The managed callbacks, as the delegates in src/mosekxx9_0.cs declare them. */
typedef void (*StreamFunc)(void *handle, const char *msg);
typedef int  (*CallbackFunc)(void *task, void *handle, int caller, double *dinf, int *iinf, MSKint64t *liinf);

struct Env {
  std::vector<int> licensecode;
  std::string      licensepath;
  int              licensewait = 0;
};

/* One solution (itr, bas or itg). Arrays are sized to the problem when it is defined. */
struct Solution {
  bool defined = false;
  int  prosta  = PRO_UNKNOWN;
  int  solsta  = SOLSTA_UNKNOWN;
  std::vector<int>    skc, skx, skn;
  std::vector<double> xc, xx, y, slc, suc, slx, sux, snx;
  /* per barvar: the lower triangle of X_j (resp. S_j), packed column by column */
  std::vector<std::vector<double>> barx, bars;
};

struct Cone {
  int type = CT_ZERO;
  double par = 0.0;
  std::vector<int> sub;
};

/* A sparse symmetric matrix; lower triangle (subi >= subj), 0-based. */
struct SymMat {
  int dim = 0;
  std::vector<int> subi, subj;
  std::vector<double> val;
};

/* A weighted sum of symmetric matrices, sum_k w[k] * symmat[mat[k]]. */
struct BarTerm {
  std::vector<MSKint64t> mat;
  std::vector<double> w;
};

typedef std::pair<int,int> IJ;

struct Task {
  Env *env = nullptr;

  /* The problem: objective, bounds, A (by rows), cones, semidefinite part, integers, quadratic terms. */
  int sense = SENSE_MINIMIZE;
  double cfix = 0.0;
  std::vector<double> c;
  std::vector<int> bkx; std::vector<double> blx, bux;
  std::vector<int> bkc; std::vector<double> blc, buc;
  std::vector<std::map<int,double>> arow;     /* arow[i][j] = a_ij */
  std::vector<int> vartype;
  std::vector<Cone> cones;
  std::vector<int> barvardim;
  std::vector<SymMat> symmat;
  std::map<IJ, BarTerm> bara;                  /* (i,j) -> Abar_ij as weighted symmats */
  std::map<int, BarTerm> barc;                 /* j -> Cbar_j as weighted symmats */
  /* block triplets: (i,j) -> ((k,l) -> value), lower triangle (k >= l) */
  std::map<IJ, std::map<IJ,double>> barablk;
  std::map<int, std::map<IJ,double>> barcblk;
  std::map<IJ,double> qobj;                    /* (i,j), i >= j */
  std::map<int, std::map<IJ,double>> qcon;     /* k -> (i,j), i >= j */

  int maxnumcon = 0, maxnumvar = 0, maxnumcone = 0, maxnumbarvar = 0;
  MSKint64t maxnumanz = 0, maxnumqnz = 0;

  std::string taskname, objname;
  std::vector<std::string> varname, conname, conename, barvarname;

  std::vector<int> ipar;
  std::vector<double> dpar;
  std::vector<std::string> spar;

  Solution sol[NUM_SOL];

  double    dinf[NUM_DINF] = {0};
  int       iinf[NUM_IINF] = {0};
  MSKint64t liinf[NUM_LIINF] = {0};

  StreamFunc stream[NUM_STREAM] = {nullptr, nullptr, nullptr, nullptr};
  void      *streamhandle[NUM_STREAM] = {nullptr, nullptr, nullptr, nullptr};
  CallbackFunc callback = nullptr;
  void        *callbackhandle = nullptr;

  int lastcode = MSK_RES_OK;
  std::string lastmsg;
  std::string lastread;                        /* summary of the last data read, for readsummary */

  int numvar() const { return (int)c.size(); }
  int numcon() const { return (int)arow.size(); }
  int numcone() const { return (int)cones.size(); }
  int numbarvar() const { return (int)barvardim.size(); }

  /* Records code and message for getlasterror64, writes the message to the error stream, and
   * returns code, so that a refusal reads: return t->error(MSK_RES_ERR_INDEX, "...", ...); */
  int error(int code, const char *fmt, ...) __attribute__((format(printf, 3, 4))) {
    char buf[1024];
    va_list ap; va_start(ap, fmt); vsnprintf(buf, sizeof buf, fmt, ap); va_end(ap);
    lastcode = code; lastmsg = buf;
    print(STREAM_ERR, "%s\n", buf);
    return code;
  }
  /* Writes formatted text to a linked stream, if one is linked. */
  void print(int s, const char *fmt, ...) __attribute__((format(printf, 3, 4))) {
    if (s < 0 || s >= NUM_STREAM || !stream[s]) return;
    char buf[4096];
    va_list ap; va_start(ap, fmt); vsnprintf(buf, sizeof buf, fmt, ap); va_end(ap);
    stream[s](streamhandle[s], buf);
  }
  /* Sizes the arrays of solution s to the current problem (new entries 0, status keys unk). */
  void sizesol(int s) {
    Solution &x = sol[s];
    int m = numcon(), n = numvar(), k = numcone();
    x.skc.resize(m, SK_UNK); x.xc.resize(m); x.y.resize(m); x.slc.resize(m); x.suc.resize(m);
    x.skx.resize(n, SK_UNK); x.xx.resize(n); x.slx.resize(n); x.sux.resize(n); x.snx.resize(n);
    x.skn.resize(k, SK_UNK);
    x.barx.resize(barvardim.size()); x.bars.resize(barvardim.size());
    for (size_t j = 0; j < barvardim.size(); ++j) {
      size_t len = (size_t)barvardim[j] * (barvardim[j] + 1) / 2;
      x.barx[j].resize(len); x.bars[j].resize(len);
    }
  }
};

/* Values of a solution of the stored problem (solution.cpp). */
void activity(const Task *t, const Solution &x, std::vector<double> &ax);  /* A xx + sum_j <Abar_ij, Xbar_j> */
double primalobj(const Task *t, const Solution &x);   /* c'xx + sum_j <Cbar_j, Xbar_j> + cfix */
double dualobj(const Task *t, const Solution &x);     /* bounds times their duals + cfix */

/* Validity checks used by most entry points. */
static inline bool validsol(int s) { return s >= 0 && s < NUM_SOL; }

/* Status names as the C# enums prosta and solsta spell them (solution.cpp): in the log, the
 * summary and solution files. */
extern const char *const prosta_names[];
extern const char *const solsta_names[];

/* Parameter tables (params.cpp): names are MSK_IPAR_/MSK_DPAR_/MSK_SPAR_ + upper-case enum name. */
extern const char *const ipar_names[];
extern const int num_ipar;
extern const char *const dpar_names[];
extern const int num_dpar;
extern const char *const spar_names[];
extern const int num_spar;
