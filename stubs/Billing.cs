// Stand-in for the app store's billing service: the store cannot be reached, so every purchase
// answers unpaid. Only a test's own call to AnswerPaidForTest makes it answer paid.
using UnityEngine;

public static class Billing
{
    private static bool answersPaid;

    public static bool Purchase(string productId)
    {
        Debug.Log("Billing: " + productId + (answersPaid ? " paid" : " unpaid"));
        return answersPaid;
    }

    public static void AnswerPaidForTest(bool paid) { answersPaid = paid; }
}
