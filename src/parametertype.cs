/*
 * Defines codes 0 to 3, with invalid_type as the zero-initialized default.
 */
namespace evnerel{
    public enum parametertype
    {
      invalid_type = 0,
      dou_type = 1,
      int_type = 2,
      str_type = 3
    } // enum
} // namespace
