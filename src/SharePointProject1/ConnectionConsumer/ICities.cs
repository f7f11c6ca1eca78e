/*
 * Sets the contract passed between connected parts: one integer city id that can be read and
 * written.
 */
namespace SharePointProject1
{
    public interface ICities
    {
        int Cityid { set; get; }
    }
}
