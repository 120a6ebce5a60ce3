/*
 * Defines two codes, and a zero-initialized value equals minimize.
 */
namespace evnerel{
    public enum objsense
    {
      minimize = 0,
      maximize = 1
    } // enum
} // namespace
