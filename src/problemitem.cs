/*
 * Defines codes 0 to 2, and a zero-initialized value equals var.
 */
namespace evnerel{
    public enum problemitem
    {
      var = 0,
      con = 1,
      cone = 2
    } // enum
} // namespace
