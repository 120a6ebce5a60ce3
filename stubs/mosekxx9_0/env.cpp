/* Stand-in for the native solver library: the environment (create/delete, licence settings that
 * are only stored, the version) and the dense linear algebra of LinAlg, handed on to the Fortran
 * BLAS/LAPACK (Debian's libblas/liblapack). The C# arrays are row-major; BLAS/LAPACK are
 * column-major, so a row-major matrix is passed as its transpose and the triangles swap. */
#include "task.h"
#include <cstring>
#include <vector>

extern "C" {
void daxpy_(const int *n, const double *a, const double *x, const int *incx, double *y, const int *incy);
double ddot_(const int *n, const double *x, const int *incx, const double *y, const int *incy);
void dgemv_(const char *trans, const int *m, const int *n, const double *alpha, const double *a, const int *lda,
            const double *x, const int *incx, const double *beta, double *y, const int *incy, size_t);
void dgemm_(const char *ta, const char *tb, const int *m, const int *n, const int *k, const double *alpha,
            const double *a, const int *lda, const double *b, const int *ldb, const double *beta, double *c,
            const int *ldc, size_t, size_t);
void dsyrk_(const char *uplo, const char *trans, const int *n, const int *k, const double *alpha, const double *a,
            const int *lda, const double *beta, double *c, const int *ldc, size_t, size_t);
void dsyev_(const char *jobz, const char *uplo, const int *n, double *a, const int *lda, double *w, double *work,
            const int *lwork, int *info, size_t, size_t);
void dsyevd_(const char *jobz, const char *uplo, const int *n, double *a, const int *lda, double *w, double *work,
             const int *lwork, int *iwork, const int *liwork, int *info, size_t, size_t);
void dpotrf_(const char *uplo, const int *n, double *a, const int *lda, int *info, size_t);
}

MSK_API int MSK_XX_makeenv(void **env) {
  if (!env) return MSK_RES_ERR_NULL_POINTER;
  *env = new Env();
  return MSK_RES_OK;
}

MSK_API int MSK_XX_deleteenv(void **env) {
  if (!env) return MSK_RES_ERR_NULL_POINTER;
  delete (Env *)*env;
  *env = nullptr;
  return MSK_RES_OK;
}

/* The stand-in has no licence manager: the licence settings are stored and nothing else. */
MSK_API int MSK_XX_putlicensecode(void *env, const int *code) {
  if (!env) return MSK_RES_ERR_NULL_ENV;
  Env *e = (Env *)env;
  if (code) e->licensecode.assign(code, code + 4);
  else e->licensecode.clear();
  return MSK_RES_OK;
}

MSK_API int MSK_XX_putlicensepath(void *env, const char *path) {
  if (!env) return MSK_RES_ERR_NULL_ENV;
  ((Env *)env)->licensepath = path ? path : "";
  return MSK_RES_OK;
}

MSK_API int MSK_XX_putlicensewait(void *env, int licwait) {
  if (!env) return MSK_RES_ERR_NULL_ENV;
  ((Env *)env)->licensewait = licwait;
  return MSK_RES_OK;
}

MSK_API int MSK_XX_getversion(int *major, int *minor, int *revision) {
  if (!major || !minor || !revision) return MSK_RES_ERR_NULL_POINTER;
  *major = 9; *minor = 0; *revision = 0;
  return MSK_RES_OK;
}

/* ---------- linear algebra ---------- */

enum { TR_NO = 0, TR_YES = 1, UPLO_LO = 0, UPLO_UP = 1 };
static const int ONE = 1;

/* The Fortran triangle that holds the row-major triangle ul. */
static const char *ftri(int ul) { return ul == UPLO_LO ? "U" : "L"; }

MSK_API int MSK_XX_axpy(void *env, int n, double alpha, const double *x, double *y) {
  if (!env) return MSK_RES_ERR_NULL_ENV;
  if (n < 0) return MSK_RES_ERR_LAU_ARG_N;
  if (n == 0) return MSK_RES_OK;
  if (!x || !y) return MSK_RES_ERR_NULL_POINTER;
  daxpy_(&n, &alpha, x, &ONE, y, &ONE);
  return MSK_RES_OK;
}

MSK_API int MSK_XX_dot(void *env, int n, const double *x, const double *y, double *xty) {
  if (!env) return MSK_RES_ERR_NULL_ENV;
  if (!xty) return MSK_RES_ERR_NULL_POINTER;
  if (n < 0) return MSK_RES_ERR_LAU_ARG_N;
  *xty = 0.0;
  if (n == 0) return MSK_RES_OK;
  if (!x || !y) return MSK_RES_ERR_NULL_POINTER;
  *xty = ddot_(&n, x, &ONE, y, &ONE);
  return MSK_RES_OK;
}

/* y = alpha op(A) x + beta y, A m x n row-major (column-major it is A' n x m). */
MSK_API int MSK_XX_gemv(void *env, int transa, int m, int n, double alpha, const double *a, const double *x,
                        double beta, double *y) {
  if (!env) return MSK_RES_ERR_NULL_ENV;
  if (transa != TR_NO && transa != TR_YES) return MSK_RES_ERR_LAU_ARG_TRANSA;
  if (m < 0) return MSK_RES_ERR_LAU_ARG_M;
  if (n < 0) return MSK_RES_ERR_LAU_ARG_N;
  int leny = transa == TR_NO ? m : n;
  if (leny == 0) return MSK_RES_OK;
  if (!y || (m > 0 && n > 0 && (!a || !x))) return MSK_RES_ERR_NULL_POINTER;
  if (m == 0 || n == 0) { for (int i = 0; i < leny; ++i) y[i] = beta == 0.0 ? 0.0 : beta * y[i]; return MSK_RES_OK; }
  int lda = n;
  dgemv_(transa == TR_NO ? "T" : "N", &n, &m, &alpha, a, &lda, x, &ONE, &beta, y, &ONE, 1);
  return MSK_RES_OK;
}

/* C = alpha op(A) op(B) + beta C, all row-major; column-major this is C' = alpha op(B)' op(A)' + beta C'. */
MSK_API int MSK_XX_gemm(void *env, int transa, int transb, int m, int n, int k, double alpha, const double *a,
                        const double *b, double beta, double *c) {
  if (!env) return MSK_RES_ERR_NULL_ENV;
  if (transa != TR_NO && transa != TR_YES) return MSK_RES_ERR_LAU_ARG_TRANSA;
  if (transb != TR_NO && transb != TR_YES) return MSK_RES_ERR_LAU_ARG_TRANSB;
  if (m < 0) return MSK_RES_ERR_LAU_ARG_M;
  if (n < 0) return MSK_RES_ERR_LAU_ARG_N;
  if (k < 0) return MSK_RES_ERR_LAU_ARG_K;
  if (m == 0 || n == 0) return MSK_RES_OK;
  if (!c || (k > 0 && (!a || !b))) return MSK_RES_ERR_NULL_POINTER;
  if (k == 0) { for (long i = 0; i < (long)m * n; ++i) c[i] = beta == 0.0 ? 0.0 : beta * c[i]; return MSK_RES_OK; }
  int lda = transa == TR_NO ? k : m, ldb = transb == TR_NO ? n : k, ldc = n;
  dgemm_(transb == TR_NO ? "N" : "T", transa == TR_NO ? "N" : "T", &n, &m, &k, &alpha, b, &ldb, a, &lda, &beta, c, &ldc, 1, 1);
  return MSK_RES_OK;
}

/* trans = no: C = alpha A A' + beta C with A n x k; trans = yes: C = alpha A' A + beta C with A k x n. */
MSK_API int MSK_XX_syrk(void *env, int uplo, int trans, int n, int k, double alpha, const double *a, double beta, double *c) {
  if (!env) return MSK_RES_ERR_NULL_ENV;
  if (uplo != UPLO_LO && uplo != UPLO_UP) return MSK_RES_ERR_LAU_ARG_UPLO;
  if (trans != TR_NO && trans != TR_YES) return MSK_RES_ERR_LAU_ARG_TRANS;
  if (n < 0) return MSK_RES_ERR_LAU_ARG_N;
  if (k < 0) return MSK_RES_ERR_LAU_ARG_K;
  if (n == 0) return MSK_RES_OK;
  if (!c || (k > 0 && !a)) return MSK_RES_ERR_NULL_POINTER;
  if (k == 0) {
    for (int i = 0; i < n; ++i)
      for (int j = 0; j < n; ++j)
        if (uplo == UPLO_LO ? j <= i : j >= i) c[(long)i * n + j] = beta == 0.0 ? 0.0 : beta * c[(long)i * n + j];
    return MSK_RES_OK;
  }
  int lda = trans == TR_NO ? k : n;
  dsyrk_(ftri(uplo), trans == TR_NO ? "T" : "N", &n, &k, &alpha, a, &lda, &beta, c, &n, 1, 1);
  return MSK_RES_OK;
}

/* Eigenvalues (ascending) of a symmetric matrix given by its uplo triangle; with vectors, a is
 * overwritten so that column i (row-major) is the eigenvector of w[i]. */
static int eig(int uplo, int n, double *a, double *w, bool vectors) {
  if (uplo != UPLO_LO && uplo != UPLO_UP) return MSK_RES_ERR_LAU_ARG_UPLO;
  if (n < 0) return MSK_RES_ERR_LAU_ARG_N;
  if (n == 0) return MSK_RES_OK;
  if (!a || !w) return MSK_RES_ERR_NULL_POINTER;
  std::vector<double> z(a, a + (size_t)n * n);
  int info = 0, lwork = -1, liwork = -1, iw = 0;
  double wq = 0;
  if (vectors) dsyevd_("V", ftri(uplo), &n, z.data(), &n, w, &wq, &lwork, &iw, &liwork, &info, 1, 1);
  else dsyev_("N", ftri(uplo), &n, z.data(), &n, w, &wq, &lwork, &info, 1, 1);
  if (info != 0) return MSK_RES_ERR_LAU_UNKNOWN;
  lwork = (int)wq + 1; liwork = iw > 0 ? iw : 1;
  std::vector<double> work(lwork);
  std::vector<int> iwork(liwork);
  if (vectors) dsyevd_("V", ftri(uplo), &n, z.data(), &n, w, work.data(), &lwork, iwork.data(), &liwork, &info, 1, 1);
  else dsyev_("N", ftri(uplo), &n, z.data(), &n, w, work.data(), &lwork, &info, 1, 1);
  if (info != 0) return MSK_RES_ERR_LAU_UNKNOWN;
  if (vectors) /* z is column-major with eigenvector i in column i: store it row-major */
    for (int r = 0; r < n; ++r)
      for (int i = 0; i < n; ++i) a[(size_t)r * n + i] = z[(size_t)i * n + r];
  return MSK_RES_OK;
}

MSK_API int MSK_XX_syeig(void *env, int uplo, int n, const double *a, double *w) {
  if (!env) return MSK_RES_ERR_NULL_ENV;
  return eig(uplo, n, (double *)a, w, false);
}

MSK_API int MSK_XX_syevd(void *env, int uplo, int n, double *a, double *w) {
  if (!env) return MSK_RES_ERR_NULL_ENV;
  return eig(uplo, n, a, w, true);
}

/* Cholesky factor in place in the uplo triangle: lo gives L with A = L L', up gives U with A = U' U. */
MSK_API int MSK_XX_potrf(void *env, int uplo, int n, double *a) {
  if (!env) return MSK_RES_ERR_NULL_ENV;
  if (uplo != UPLO_LO && uplo != UPLO_UP) return MSK_RES_ERR_LAU_ARG_UPLO;
  if (n < 0) return MSK_RES_ERR_LAU_ARG_N;
  if (n == 0) return MSK_RES_OK;
  if (!a) return MSK_RES_ERR_NULL_POINTER;
  int info = 0;
  dpotrf_(ftri(uplo), &n, a, &n, &info, 1);
  if (info > 0) return MSK_RES_ERR_LAU_NOT_POSITIVE_DEFINITE;
  if (info < 0) return MSK_RES_ERR_LAU_UNKNOWN;
  return MSK_RES_OK;
}
