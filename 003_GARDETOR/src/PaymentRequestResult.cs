/// <summary>
/// Outcome of a payment request: valid at 0 or invalid at 1.
/// </summary>
public enum PaymentRequestResult
{
    PaymentValid,
    PaymentInvalid,
}
