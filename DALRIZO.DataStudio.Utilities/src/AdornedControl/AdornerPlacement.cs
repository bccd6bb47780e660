/*
 * Says whether an adorner is placed inside or outside its element.
 */
namespace AdornedControl
{
    public enum AdornerPlacement
    {
        Inside,

        Outside,
    }
}
