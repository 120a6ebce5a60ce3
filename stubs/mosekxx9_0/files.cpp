/* Stand-in for the native solver library libmosekxx9_0: the file functions (writedata, readdata,
 * readdataformat, readsolution, readparamfile, readsummary). All files are plain UTF-8 text in
 * formats of the stand-in's own design, described here.
 *
 * Common rules: one record per line, tokens separated by blanks; blank lines and lines whose first
 * non-blank character is '%' or '#' are skipped. Names and string values are written in double
 * quotes with the escapes \\ \" \n \r \t (so "" is an empty name). Numbers are written in the
 * shortest form that reads back to the same double (infinite bounds are +-1e+30). Keywords such as
 * bound keys may also be given by their numeric code.
 *
 * Task file (dataformat.task = 5; writedata writes it only to names ending in ".task"):
 *   evnerel-task 1                            first line (header)
 *   taskname "NAME"    objname "NAME"    sense min|max    cfix V
 *   maxnum CON VAR CONE BARVAR ANZ QNZ
 *   var BK BL BU cont|int CJ "NAME"            one per variable, in index order
 *   con BK BL BU "NAME"                        one per constraint, in index order (BK: lo up fx fr ra)
 *   a I J AIJ                                  a nonzero of A
 *   cone TYPE PAR "NAME" N J1 .. JN            in order (TYPE: quad rquad pexp dexp ppow dpow zero)
 *   barvar DIM "NAME"                          in order
 *   symmat DIM NNZ I1 J1 V1 .. (lower triangle, 0-based), in order
 *   bara I J N MAT1 W1 .. MATN WN              Abar_ij = sum W * symmat MAT
 *   barc J N MAT1 W1 ..                        Cbar_j
 *   barablk I J K L V     barcblk J K L V      block triplets (K >= L)
 *   qobj I J V            qcon K I J V         quadratic terms (I >= J)
 *   param MSK_xPAR_NAME VALUE                  every parameter (string values quoted)
 *   end                                        last line
 * Records may come in any order, as long as an index refers to an item defined on an earlier line.
 *
 * Solution file (readsolution):
 *   prosta NAME|CODE      solsta NAME|CODE     (names as in the C# enums prosta and solsta)
 *   con I SK XC SLC SUC                        constraint I; y = slc - suc
 *   var J SK XX SLX SUX SNX                    variable J (SK: unk bas supbas low upr fix inf)
 *   barx J V1 .. VL       bars J V1 .. VL      lower triangle of barvar J packed by columns
 * Items not given are 0 with status key unk.
 *
 * Parameter file (readparamfile): lines "NAME VALUE", NAME as MSK_IPAR_/MSK_DPAR_/MSK_SPAR_ + the
 * upper-case enum member name; an integer value must be a whole number, a string value is the rest
 * of the line (or one quoted string). */
#include "task.h"
#include <charconv>
#include <cstring>
#include <fstream>
#include <memory>

namespace {

const char *const bk_names[] = {"lo", "up", "fx", "fr", "ra"};
const char *const ct_names[] = {"quad", "rquad", "pexp", "dexp", "ppow", "dpow", "zero"};
const char *const vt_names[] = {"cont", "int"};
const char *const sense_names[] = {"min", "max"};
const char *const sk_names[] = {"unk", "bas", "supbas", "low", "upr", "fix", "inf"};
const char *const HEADER = "evnerel-task";
const int FORMAT_EXTENSION = 0, FORMAT_TASK = 5, COMPRESS_NONE = 0, COMPRESS_FREE = 1;

/* ---- writing ---- */
std::string num(double v) {
  char b[64];
  auto r = std::to_chars(b, b + sizeof b, v);
  return std::string(b, r.ptr);
}
std::string quote(const std::string &s) {
  std::string r = "\"";
  for (char ch : s) {
    switch (ch) {
      case '\\': r += "\\\\"; break;
      case '"':  r += "\\\""; break;
      case '\n': r += "\\n"; break;
      case '\r': r += "\\r"; break;
      case '\t': r += "\\t"; break;
      default:   r += ch;
    }
  }
  return r + "\"";
}
const char *keyname(const char *const *names, int n, int v) { return v >= 0 && v < n ? names[v] : "?"; }
std::string at(const std::vector<std::string> &v, size_t i) { return i < v.size() ? v[i] : std::string(); }

std::string writetask(const Task &t) {
  std::string o;
  auto line = [&o](const std::string &s) { o += s; o += '\n'; };
  line(std::string(HEADER) + " 1");
  line("taskname " + quote(t.taskname));
  line("objname " + quote(t.objname));
  line(std::string("sense ") + keyname(sense_names, 2, t.sense));
  line("cfix " + num(t.cfix));
  line("maxnum " + std::to_string(t.maxnumcon) + " " + std::to_string(t.maxnumvar) + " " +
       std::to_string(t.maxnumcone) + " " + std::to_string(t.maxnumbarvar) + " " +
       std::to_string(t.maxnumanz) + " " + std::to_string(t.maxnumqnz));
  for (int j = 0; j < t.numvar(); ++j)
    line(std::string("var ") + keyname(bk_names, 5, t.bkx[j]) + " " + num(t.blx[j]) + " " + num(t.bux[j]) +
         " " + keyname(vt_names, 2, j < (int)t.vartype.size() ? t.vartype[j] : VT_CONT) + " " +
         num(t.c[j]) + " " + quote(at(t.varname, j)));
  for (int i = 0; i < t.numcon(); ++i)
    line(std::string("con ") + keyname(bk_names, 5, t.bkc[i]) + " " + num(t.blc[i]) + " " + num(t.buc[i]) +
         " " + quote(at(t.conname, i)));
  for (int i = 0; i < t.numcon(); ++i)
    for (auto &e : t.arow[i]) line("a " + std::to_string(i) + " " + std::to_string(e.first) + " " + num(e.second));
  for (int k = 0; k < t.numcone(); ++k) {
    const Cone &c = t.cones[k];
    std::string s = std::string("cone ") + keyname(ct_names, 7, c.type) + " " + num(c.par) + " " +
                    quote(at(t.conename, k)) + " " + std::to_string(c.sub.size());
    for (int j : c.sub) s += " " + std::to_string(j);
    line(s);
  }
  for (int j = 0; j < t.numbarvar(); ++j)
    line("barvar " + std::to_string(t.barvardim[j]) + " " + quote(at(t.barvarname, j)));
  for (const SymMat &m : t.symmat) {
    std::string s = "symmat " + std::to_string(m.dim) + " " + std::to_string(m.val.size());
    for (size_t k = 0; k < m.val.size(); ++k)
      s += " " + std::to_string(m.subi[k]) + " " + std::to_string(m.subj[k]) + " " + num(m.val[k]);
    line(s);
  }
  auto terms = [](const BarTerm &b) {
    std::string s = " " + std::to_string(b.mat.size());
    for (size_t k = 0; k < b.mat.size(); ++k) s += " " + std::to_string(b.mat[k]) + " " + num(b.w[k]);
    return s;
  };
  for (auto &e : t.bara) line("bara " + std::to_string(e.first.first) + " " + std::to_string(e.first.second) + terms(e.second));
  for (auto &e : t.barc) line("barc " + std::to_string(e.first) + terms(e.second));
  for (auto &e : t.barablk)
    for (auto &f : e.second)
      line("barablk " + std::to_string(e.first.first) + " " + std::to_string(e.first.second) + " " +
           std::to_string(f.first.first) + " " + std::to_string(f.first.second) + " " + num(f.second));
  for (auto &e : t.barcblk)
    for (auto &f : e.second)
      line("barcblk " + std::to_string(e.first) + " " + std::to_string(f.first.first) + " " +
           std::to_string(f.first.second) + " " + num(f.second));
  for (auto &e : t.qobj) line("qobj " + std::to_string(e.first.first) + " " + std::to_string(e.first.second) + " " + num(e.second));
  for (auto &e : t.qcon)
    for (auto &f : e.second)
      line("qcon " + std::to_string(e.first) + " " + std::to_string(f.first.first) + " " +
           std::to_string(f.first.second) + " " + num(f.second));
  for (int k = 0; k < num_ipar && k < (int)t.ipar.size(); ++k) line(std::string("param ") + ipar_names[k] + " " + std::to_string(t.ipar[k]));
  for (int k = 0; k < num_dpar && k < (int)t.dpar.size(); ++k) line(std::string("param ") + dpar_names[k] + " " + num(t.dpar[k]));
  for (int k = 0; k < num_spar && k < (int)t.spar.size(); ++k) line(std::string("param ") + spar_names[k] + " " + quote(t.spar[k]));
  line("end");
  return o;
}

/* ---- reading ---- */
struct ParseError { int code; std::string msg; };

/* Reads the lines of a file that carry data (not blank, not comments), with their line numbers. */
struct Lines { std::vector<std::pair<int, std::string>> v; };
int readlines(Task *t, const char *file, Lines &out) {
  std::ifstream in(file, std::ios::binary);
  if (!in) return t->error(MSK_RES_ERR_FILE_OPEN, "Cannot open the file '%s' for reading.", file);
  std::string s;
  for (int no = 1; std::getline(in, s); ++no) {
    if (!s.empty() && s.back() == '\r') s.pop_back();
    size_t p = s.find_first_not_of(" \t");
    if (p == std::string::npos || s[p] == '%' || s[p] == '#') continue;
    out.v.emplace_back(no, s);
  }
  if (in.bad()) return t->error(MSK_RES_ERR_FILE_READ, "Cannot read the file '%s'.", file);
  return MSK_RES_OK;
}

/* One line split into tokens, with typed accessors that throw a ParseError naming the line. */
struct Toks {
  const char *file; int no; int code, numcode;   /* codes for bad text and for bad numbers */
  std::vector<std::string> tok; size_t pos = 0;

  [[noreturn]] void fail(const std::string &what, bool isnum = false) const {
    throw ParseError{isnum ? numcode : code, std::string(file) + ":" + std::to_string(no) + ": " + what};
  }
  Toks(const char *f, int n, int c, const std::string &s, int nc = -1) : file(f), no(n), code(c), numcode(nc < 0 ? c : nc) {
    size_t i = 0;
    while (true) {
      while (i < s.size() && (s[i] == ' ' || s[i] == '\t')) ++i;
      if (i >= s.size()) break;
      std::string w;
      if (s[i] == '"') {
        for (++i;; ++i) {
          if (i >= s.size()) fail("unterminated quoted string");
          char ch = s[i];
          if (ch == '"') { ++i; break; }
          if (ch == '\\') {
            if (++i >= s.size()) fail("unterminated quoted string");
            switch (s[i]) {
              case '\\': w += '\\'; break; case '"': w += '"'; break; case 'n': w += '\n'; break;
              case 'r': w += '\r'; break; case 't': w += '\t'; break;
              default: fail(std::string("unknown escape \\") + s[i]);
            }
          } else w += ch;
        }
        if (i < s.size() && s[i] != ' ' && s[i] != '\t') fail("text right after a quoted string");
      } else {
        while (i < s.size() && s[i] != ' ' && s[i] != '\t') w += s[i++];
      }
      tok.push_back(w);
    }
  }
  const std::string &word(const char *what) {
    if (pos >= tok.size()) fail(std::string("missing ") + what);
    return tok[pos++];
  }
  double dbl(const char *what) {
    const std::string &w = word(what);
    const char *b = w.c_str(), *e = b + w.size();
    if (b < e && *b == '+') ++b;
    double v;
    auto r = std::from_chars(b, e, v);
    if (r.ec != std::errc() || r.ptr != e) fail(std::string("bad number '") + w + "' for " + what, true);
    return v;
  }
  MSKint64t lng(const char *what, MSKint64t lo, MSKint64t hi) {
    const std::string &w = word(what);
    MSKint64t v;
    auto r = std::from_chars(w.c_str(), w.c_str() + w.size(), v);
    if (r.ec != std::errc() || r.ptr != w.c_str() + w.size()) fail(std::string("bad integer '") + w + "' for " + what, true);
    if (v < lo || v > hi) fail(std::string(what) + " " + w + " out of range [" + std::to_string(lo) + ", " + std::to_string(hi) + "]", true);
    return v;
  }
  int idx(const char *what, int n) {
    if (n <= 0) fail(std::string(what) + " refers to an item that has not been defined");
    return (int)lng(what, 0, n - 1);
  }
  /* A keyword given by name or by its numeric code. */
  int key(const char *what, const char *const *names, int n) {
    const std::string &w = word(what);
    for (int k = 0; k < n; ++k) if (w == names[k]) return k;
    int v;
    auto r = std::from_chars(w.c_str(), w.c_str() + w.size(), v);
    if (r.ec == std::errc() && r.ptr == w.c_str() + w.size() && v >= 0 && v < n) return v;
    fail(std::string("unknown ") + what + " '" + w + "'");
  }
  void done() { if (pos < tok.size()) fail("unexpected text '" + tok[pos] + "' at the end of the line"); }
};

/* Sets a parameter in the arrays p (ipar/dpar/spar of a task) from its name and value text;
 * returns false for an unknown name. */
struct Params { std::vector<int> *ipar; std::vector<double> *dpar; std::vector<std::string> *spar; };
bool setparam(const Params &p, const std::string &name, const std::string &value, Toks &ctx) {
  for (int k = 0; k < num_ipar; ++k)
    if (name == ipar_names[k]) {
      Toks v(ctx.file, ctx.no, MSK_RES_ERR_PARAM_VALUE_STR, value);
      int x = (int)v.lng(name.c_str(), INT32_MIN, INT32_MAX); v.done();
      if ((int)p.ipar->size() <= k) p.ipar->resize(num_ipar);
      (*p.ipar)[k] = x;
      return true;
    }
  for (int k = 0; k < num_dpar; ++k)
    if (name == dpar_names[k]) {
      Toks v(ctx.file, ctx.no, MSK_RES_ERR_PARAM_VALUE_STR, value);
      double x = v.dbl(name.c_str()); v.done();
      if ((int)p.dpar->size() <= k) p.dpar->resize(num_dpar);
      (*p.dpar)[k] = x;
      return true;
    }
  for (int k = 0; k < num_spar; ++k)
    if (name == spar_names[k]) {
      std::string x = value;
      if (!x.empty() && x[0] == '"') {
        Toks v(ctx.file, ctx.no, MSK_RES_ERR_PARAM_VALUE_STR, value);
        x = v.word(name.c_str()); v.done();
      }
      if ((int)p.spar->size() <= k) p.spar->resize(num_spar);
      (*p.spar)[k] = x;
      return true;
    }
  return false;
}

/* Reads a task file into nt (a fresh task holding only problem data and a copy of the parameters). */
void parsetask(const char *file, const Lines &L, Task &nt) {
  const int E = MSK_RES_ERR_READ_FORMAT;
  if (L.v.empty()) throw ParseError{E, std::string(file) + ": the file is empty, not a task file of the stand-in"};
  {
    Toks h(file, L.v[0].first, E, L.v[0].second);
    if (h.tok.size() != 2 || h.tok[0] != HEADER)
      h.fail(std::string("not a task file of the stand-in (expected the header '") + HEADER +
             " 1'; the stand-in reads only its own text task format)");
    if (h.tok[1] != "1") h.fail("unsupported task file version " + h.tok[1]);
  }
  bool ended = false;
  Params P{&nt.ipar, &nt.dpar, &nt.spar};
  for (size_t li = 1; li < L.v.size(); ++li) {
    Toks r(file, L.v[li].first, E, L.v[li].second);
    if (ended) r.fail("text after 'end'");
    const std::string kw = r.word("keyword");
    if (kw == "end") { ended = true; }
    else if (kw == "taskname") nt.taskname = r.word("task name");
    else if (kw == "objname") nt.objname = r.word("objective name");
    else if (kw == "sense") nt.sense = r.key("sense", sense_names, 2);
    else if (kw == "cfix") nt.cfix = r.dbl("cfix");
    else if (kw == "maxnum") {
      nt.maxnumcon = (int)r.lng("maxnumcon", 0, INT32_MAX); nt.maxnumvar = (int)r.lng("maxnumvar", 0, INT32_MAX);
      nt.maxnumcone = (int)r.lng("maxnumcone", 0, INT32_MAX); nt.maxnumbarvar = (int)r.lng("maxnumbarvar", 0, INT32_MAX);
      nt.maxnumanz = r.lng("maxnumanz", 0, INT64_MAX); nt.maxnumqnz = r.lng("maxnumqnz", 0, INT64_MAX);
    } else if (kw == "var") {
      nt.bkx.push_back(r.key("bound key", bk_names, 5));
      nt.blx.push_back(r.dbl("lower bound")); nt.bux.push_back(r.dbl("upper bound"));
      nt.vartype.push_back(r.key("variable type", vt_names, 2));
      nt.c.push_back(r.dbl("objective coefficient"));
      nt.varname.push_back(r.word("variable name"));
    } else if (kw == "con") {
      nt.bkc.push_back(r.key("bound key", bk_names, 5));
      nt.blc.push_back(r.dbl("lower bound")); nt.buc.push_back(r.dbl("upper bound"));
      nt.conname.push_back(r.word("constraint name"));
      nt.arow.emplace_back();
    } else if (kw == "a") {
      int i = r.idx("constraint index", nt.numcon()), j = r.idx("variable index", nt.numvar());
      nt.arow[i][j] = r.dbl("coefficient");
    } else if (kw == "cone") {
      Cone c;
      c.type = r.key("cone type", ct_names, 7);
      c.par = r.dbl("cone parameter");
      std::string name = r.word("cone name");
      int n = (int)r.lng("number of cone members", 0, nt.numvar());
      for (int k = 0; k < n; ++k) c.sub.push_back(r.idx("cone member", nt.numvar()));
      nt.cones.push_back(c); nt.conename.push_back(name);
    } else if (kw == "barvar") {
      nt.barvardim.push_back((int)r.lng("barvar dimension", 1, INT32_MAX));
      nt.barvarname.push_back(r.word("barvar name"));
    } else if (kw == "symmat") {
      SymMat m;
      m.dim = (int)r.lng("matrix dimension", 1, INT32_MAX);
      MSKint64t n = r.lng("number of nonzeros", 0, (MSKint64t)m.dim * (m.dim + 1) / 2);
      for (MSKint64t k = 0; k < n; ++k) {
        int i = r.idx("row index", m.dim), j = r.idx("column index", m.dim);
        if (i < j) r.fail("symmetric matrix entry above the diagonal");
        m.subi.push_back(i); m.subj.push_back(j); m.val.push_back(r.dbl("matrix value"));
      }
      nt.symmat.push_back(m);
    } else if (kw == "bara" || kw == "barc") {
      int i = kw == "bara" ? r.idx("constraint index", nt.numcon()) : -1;
      int j = r.idx("barvar index", nt.numbarvar());
      BarTerm b;
      int n = (int)r.lng("number of terms", 0, INT32_MAX);
      for (int k = 0; k < n; ++k) {
        int m = r.idx("symmetric matrix index", (int)nt.symmat.size());
        if (nt.symmat[m].dim != nt.barvardim[j]) r.fail("symmetric matrix dimension differs from the barvar dimension");
        b.mat.push_back(m); b.w.push_back(r.dbl("weight"));
      }
      if (i >= 0) nt.bara[IJ(i, j)] = b; else nt.barc[j] = b;
    } else if (kw == "barablk" || kw == "barcblk") {
      int i = kw == "barablk" ? r.idx("constraint index", nt.numcon()) : -1;
      int j = r.idx("barvar index", nt.numbarvar());
      int k = r.idx("row index", nt.barvardim[j]), l = r.idx("column index", nt.barvardim[j]);
      if (k < l) r.fail("block triplet above the diagonal");
      double v = r.dbl("value");
      if (i >= 0) nt.barablk[IJ(i, j)][IJ(k, l)] = v; else nt.barcblk[j][IJ(k, l)] = v;
    } else if (kw == "qobj" || kw == "qcon") {
      int k = kw == "qcon" ? r.idx("constraint index", nt.numcon()) : -1;
      int i = r.idx("row index", nt.numvar()), j = r.idx("column index", nt.numvar());
      if (i < j) r.fail("quadratic term above the diagonal");
      double v = r.dbl("value");
      if (k >= 0) nt.qcon[k][IJ(i, j)] = v; else nt.qobj[IJ(i, j)] = v;
    } else if (kw == "param") {
      std::string name = r.word("parameter name");
      const std::string value = r.word("parameter value");
      std::string v = value;
      if (name.compare(0, 9, "MSK_SPAR_") == 0) v = quote(value);
      if (!setparam(P, name, v, r)) r.fail("unknown parameter '" + name + "'");
    } else r.fail("unknown keyword '" + kw + "'");
    r.done();
  }
  if (!ended) throw ParseError{MSK_RES_ERR_END_OF_FILE, std::string(file) + ": the file ends before its 'end' line"};
}

int readtaskfile(Task *t, const char *file) {
  Lines L;
  int r = readlines(t, file, L);
  if (r != MSK_RES_OK) return r;
  std::unique_ptr<Task> nt(new Task);
  nt->ipar = t->ipar; nt->dpar = t->dpar; nt->spar = t->spar;
  try { parsetask(file, L, *nt); }
  catch (const ParseError &e) { return t->error(e.code, "%s", e.msg.c_str()); }
  /* Replace the problem data; keep env, streams, callback. */
  t->sense = nt->sense; t->cfix = nt->cfix; t->c.swap(nt->c);
  t->bkx.swap(nt->bkx); t->blx.swap(nt->blx); t->bux.swap(nt->bux);
  t->bkc.swap(nt->bkc); t->blc.swap(nt->blc); t->buc.swap(nt->buc);
  t->arow.swap(nt->arow); t->vartype.swap(nt->vartype); t->cones.swap(nt->cones);
  t->barvardim.swap(nt->barvardim); t->symmat.swap(nt->symmat);
  t->bara.swap(nt->bara); t->barc.swap(nt->barc); t->barablk.swap(nt->barablk); t->barcblk.swap(nt->barcblk);
  t->qobj.swap(nt->qobj); t->qcon.swap(nt->qcon);
  t->maxnumcon = nt->maxnumcon; t->maxnumvar = nt->maxnumvar; t->maxnumcone = nt->maxnumcone;
  t->maxnumbarvar = nt->maxnumbarvar; t->maxnumanz = nt->maxnumanz; t->maxnumqnz = nt->maxnumqnz;
  t->taskname.swap(nt->taskname); t->objname.swap(nt->objname);
  t->varname.swap(nt->varname); t->conname.swap(nt->conname);
  t->conename.swap(nt->conename); t->barvarname.swap(nt->barvarname);
  t->ipar.swap(nt->ipar); t->dpar.swap(nt->dpar); t->spar.swap(nt->spar);
  for (int s = 0; s < NUM_SOL; ++s) { t->sol[s] = Solution(); t->sizesol(s); }

  MSKint64t anz = 0, qnz = (MSKint64t)t->qobj.size();
  for (auto &row : t->arow) anz += (MSKint64t)row.size();
  for (auto &q : t->qcon) qnz += (MSKint64t)q.second.size();
  int nint = 0;
  for (int v : t->vartype) nint += v == VT_INT;
  char buf[1024];
  snprintf(buf, sizeof buf,
           "Read summary\n"
           "  File                 : %s\n"
           "  Format               : task (the stand-in's text format)\n"
           "  Variables            : %d (integer: %d)\n"
           "  Constraints          : %d\n"
           "  Cones                : %d\n"
           "  Barvars              : %d\n"
           "  A nonzeros           : %lld\n"
           "  Symmetric matrices   : %d\n"
           "  Quadratic nonzeros   : %lld\n",
           file, t->numvar(), nint, t->numcon(), t->numcone(), t->numbarvar(), (long long)anz,
           (int)t->symmat.size(), (long long)qnz);
  t->lastread = buf;
  return MSK_RES_OK;
}

bool endswith(const std::string &s, const char *suf) {
  size_t n = strlen(suf);
  if (s.size() < n) return false;
  for (size_t i = 0; i < n; ++i)
    if (tolower((unsigned char)s[s.size() - n + i]) != suf[i]) return false;
  return true;
}
bool compressedname(const std::string &s) {
  return endswith(s, ".gz") || endswith(s, ".zst") || endswith(s, ".bz2") || endswith(s, ".xz");
}

} // namespace

MSK_API int MSK_XX_writedata(void *task, const char *filename) {
  Task *t = (Task *)task;
  if (!t) return MSK_RES_ERR_NULL_TASK;
  if (!filename || !*filename) return t->error(MSK_RES_ERR_INVALID_FILE_NAME, "No file name given to writedata.");
  if (compressedname(filename))
    return t->error(MSK_RES_ERR_INVALID_COMPRESSION,
                    "Cannot write '%s': the stand-in writes no compressed files.", filename);
  if (!endswith(filename, ".task"))
    return t->error(MSK_RES_ERR_DATA_FILE_EXT,
                    "Cannot write '%s': the stand-in writes only its own text task format, to a file name ending in '.task'.",
                    filename);
  std::string s;
  try { s = writetask(*t); }
  catch (const std::bad_alloc &) { return t->error(MSK_RES_ERR_SPACE, "Out of memory while writing '%s'.", filename); }
  FILE *f = fopen(filename, "wb");
  if (!f) return t->error(MSK_RES_ERR_FILE_OPEN, "Cannot open the file '%s' for writing.", filename);
  bool ok = fwrite(s.data(), 1, s.size(), f) == s.size();
  ok = fclose(f) == 0 && ok;
  if (!ok) return t->error(MSK_RES_ERR_FILE_WRITE, "Cannot write the file '%s'.", filename);
  return MSK_RES_OK;
}

MSK_API int MSK_XX_readdataautoformat(void *task, const char *filename) {
  Task *t = (Task *)task;
  if (!t) return MSK_RES_ERR_NULL_TASK;
  if (!filename || !*filename) return t->error(MSK_RES_ERR_INVALID_FILE_NAME, "No file name given to readdata.");
  if (compressedname(filename))
    return t->error(MSK_RES_ERR_INVALID_COMPRESSION, "Cannot read '%s': the stand-in reads no compressed files.", filename);
  return readtaskfile(t, filename);
}

MSK_API int MSK_XX_readdataformat(void *task, const char *filename, int format, int compress) {
  Task *t = (Task *)task;
  if (!t) return MSK_RES_ERR_NULL_TASK;
  if (!filename || !*filename) return t->error(MSK_RES_ERR_INVALID_FILE_NAME, "No file name given to readdataformat.");
  if (compress != COMPRESS_NONE && !(compress == COMPRESS_FREE && !compressedname(filename)))
    return t->error(MSK_RES_ERR_INVALID_COMPRESSION,
                    "Cannot read '%s' with compression %d: the stand-in reads only uncompressed files.", filename, compress);
  if (format != FORMAT_TASK && !(format == FORMAT_EXTENSION && endswith(filename, ".task")))
    return t->error(MSK_RES_ERR_INVALID_FORMAT_TYPE,
                    "Cannot read '%s' in data format %d: the stand-in reads only its own text task format (format %d, files named *.task).",
                    filename, format, FORMAT_TASK);
  return readtaskfile(t, filename);
}

MSK_API int MSK_XX_readsolution(void *task, int whichsol, const char *filename) {
  Task *t = (Task *)task;
  if (!t) return MSK_RES_ERR_NULL_TASK;
  if (!validsol(whichsol)) return t->error(MSK_RES_ERR_INVALID_WHICHSOL, "Invalid solution type %d.", whichsol);
  if (!filename || !*filename) return t->error(MSK_RES_ERR_INVALID_FILE_NAME, "No file name given to readsolution.");
  Lines L;
  int r = readlines(t, filename, L);
  if (r != MSK_RES_OK) return r;
  Solution x;
  std::swap(x, t->sol[whichsol]);      /* size a fresh solution with the task's own sizesol */
  t->sizesol(whichsol);
  std::swap(x, t->sol[whichsol]);
  try {
    for (auto &ln : L.v) {
      Toks q(filename, ln.first, MSK_RES_ERR_INVALID_NAME_IN_SOL_FILE, ln.second, MSK_RES_ERR_SOL_FILE_INVALID_NUMBER);
      const std::string kw = q.word("keyword");
      if (kw == "prosta") x.prosta = q.key("problem status", prosta_names, 9);
      else if (kw == "solsta") x.solsta = q.key("solution status", solsta_names, 10);
      else if (kw == "con") {
        int i = q.idx("constraint index", t->numcon());
        x.skc[i] = q.key("status key", sk_names, 7);
        x.xc[i] = q.dbl("xc"); x.slc[i] = q.dbl("slc"); x.suc[i] = q.dbl("suc");
        x.y[i] = x.slc[i] - x.suc[i];
      } else if (kw == "var") {
        int j = q.idx("variable index", t->numvar());
        x.skx[j] = q.key("status key", sk_names, 7);
        x.xx[j] = q.dbl("xx"); x.slx[j] = q.dbl("slx"); x.sux[j] = q.dbl("sux"); x.snx[j] = q.dbl("snx");
      } else if (kw == "barx" || kw == "bars") {
        int j = q.idx("barvar index", t->numbarvar());
        std::vector<double> &v = kw == "barx" ? x.barx[j] : x.bars[j];
        for (double &e : v) e = q.dbl(kw.c_str());
      } else q.fail("unknown keyword '" + kw + "'");
      q.done();
    }
  } catch (const ParseError &e) { return t->error(e.code, "%s", e.msg.c_str()); }
  x.defined = true;
  t->sol[whichsol] = std::move(x);
  return MSK_RES_OK;
}

MSK_API int MSK_XX_readparamfile(void *task, const char *filename) {
  Task *t = (Task *)task;
  if (!t) return MSK_RES_ERR_NULL_TASK;
  if (!filename || !*filename) return t->error(MSK_RES_ERR_INVALID_FILE_NAME, "No file name given to readparamfile.");
  Lines L;
  int r = readlines(t, filename, L);
  if (r != MSK_RES_OK) return r;
  std::vector<int> ip = t->ipar; std::vector<double> dp = t->dpar; std::vector<std::string> sp = t->spar;
  Params P{&ip, &dp, &sp};
  try {
    for (auto &ln : L.v) {
      const std::string &s = ln.second;
      size_t b = s.find_first_not_of(" \t"), e = s.find_first_of(" \t", b);
      std::string name = s.substr(b, e == std::string::npos ? std::string::npos : e - b), value;
      if (e != std::string::npos) {
        size_t vb = s.find_first_not_of(" \t", e), ve = s.find_last_not_of(" \t");
        if (vb != std::string::npos) value = s.substr(vb, ve + 1 - vb);
      }
      Toks ctx(filename, ln.first, MSK_RES_ERR_PARAM_NAME, "");
      if (!setparam(P, name, value, ctx)) ctx.fail("unknown parameter name '" + name + "'");
    }
  } catch (const ParseError &e) { return t->error(e.code, "%s", e.msg.c_str()); }
  t->ipar.swap(ip); t->dpar.swap(dp); t->spar.swap(sp);
  return MSK_RES_OK;
}

MSK_API int MSK_XX_readsummary(void *task, int whichstream) {
  Task *t = (Task *)task;
  if (!t) return MSK_RES_ERR_NULL_TASK;
  if (whichstream < 0 || whichstream >= NUM_STREAM) return t->error(MSK_RES_ERR_INVALID_STREAM, "Invalid stream %d.", whichstream);
  t->print(whichstream, "%s", t->lastread.empty() ? "Read summary\n  No data has been read into this task.\n" : t->lastread.c_str());
  return MSK_RES_OK;
}
