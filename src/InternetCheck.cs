/*
 * Declares an empty public class whose parameterless constructor does nothing.
 */
namespace peldetra
{
    public class InternetCheck
    {
        public InternetCheck()
        { 
        
        }
    }
}
