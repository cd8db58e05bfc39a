/// <summary>
/// What a math gate (OperationType) does to the player's cash. The first value is addition.
/// </summary>
public enum type_operation
{
    add,
    decrease,
    multi,
    div,
    taxes,
    rdm_taxes,
    fls,
    tr
}
