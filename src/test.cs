/*
 * Declares a class holding one double property with a public getter and setter.
 */
namespace CyneVex
{
    class test
    {
        public double test2 { get; set; }
    }
}
