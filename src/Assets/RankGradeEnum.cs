// Monthly rank grades, best first; GameText groups them by three (S, A, B, C).
public enum RankGradeEnum
{
    S_PLUS = 0,
    S,
    S_MINUS,
    A_PLUS,
    A,
    A_MINUS,
    B_PLUS,
    B,
    B_MINUS,
    C_PLUS,
    C,
    C_MINUS,
}
