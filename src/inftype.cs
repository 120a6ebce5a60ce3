/*
 * Defines codes 0 to 2, where dou_type is 0, unlike dou_type in parametertype.
 */
namespace evnerel{
    public enum inftype
    {
      dou_type = 0,
      int_type = 1,
      lint_type = 2
    } // enum
} // namespace
