/*
 * Checks the Result, Optional and Try types. Implicit conversion picks the side, Match and Fold
 * run only that side's function, and Map transforms an ok value while an error passes through
 * unchanged.
 */
using System;
using Core.OptionalNamespace;
using Xunit;

public class ResultTests
{
    [Fact]
    public void ResultMatchesFoldsAndMapsTheSideThatIsSet()
    {
        // In Result<int, bool> an int converts to the error side and a bool to the ok side, so 5
        // is an error and true is ok.
        Result<int, bool> err = 5;
        Result<int, bool> ok = true;
        string seen = null;

        err.Match(e => seen = "err " + e, v => seen = "ok " + v);

        Assert.Equal("err 5", seen);
        Assert.Equal("ok True", ok.Fold(e => "err " + e, v => "ok " + v));
        Assert.Equal("yes", ok.Map(v => v ? "yes" : "no").Ok.Value);
        // Mapping an error leaves it as it was, so Err still holds 5 even though the ok type is
        // now string.
        Assert.Equal(5, err.Map(v => v.ToString()).Err.Value);
    }

    [Fact]
    public void ResultWithoutValueIsOkOrCarriesItsError()
    {
        // Result<string> has only an error type. Result.Ok() carries no value, and assigning a
        // string below turns it into an error.
        Result<string> result = Result.Ok();
        Assert.True(result.IsOk);
        Assert.False(result.IsErr);

        result = "too short";
        Assert.True(result.IsErr);
        Assert.Equal("too short", result.Err.Value);
    }

    [Fact]
    public void UnsetOptionalHasOnlyItsDefault()
    {
        Optional<int> none = Optional.None;

        Assert.False(none.IsSet);
        Assert.Equal(0, none.ValueOrDefault());
        Assert.Throws<InvalidOperationException>(() => none.Value);
    }

    [Fact]
    public void TryKeepsTheExceptionAndRethrowsItOnValue()
    {
        // The exception is stored rather than thrown, and reading Value rethrows it.
        Try<int> failed = Try.Invoke<int>(() => throw new FormatException());

        Assert.True(failed.IsErr);
        Assert.Throws<FormatException>(() => failed.Value);
        Assert.Equal(2, Try.Invoke(() => 2).Value);
    }
}
