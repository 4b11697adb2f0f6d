// Which neighbour page or unit: none, the previous one, the current one, the next one.
public enum NbType
{
    None,
    Prev,
    Curr,
    Next
}
