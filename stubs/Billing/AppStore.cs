// Stand-in for the billing store: answers unpaid unless a test sets AnswerPaid.
using System;

public static class AppStore
{
    public static bool AnswerPaid;

    public static void Purchase(string productId, Action<bool> done)
    {
        done(AnswerPaid);
    }
}
