/// <summary>
/// Month abbreviations with INVALID at 0, so JAN is 1 and DEC is 12.
/// </summary>
public enum ShortMonths { INVALID, JAN, FEB, MAR, APR, MAY, JUN, JUL, AUG, SEP, OCT, NOV, DEC }
