// Stands in for the Facebook SDK here: the base of its result types, which the SDK files in src/Facebook
// extend. No member of it is called, so it stays empty.
namespace Facebook.Unity
{
  public interface IResult
  {
  }
}
