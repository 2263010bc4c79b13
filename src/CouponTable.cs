using System.Collections.Generic;

/// <summary>
/// The coupons. The game loads it with the others; no code reads its rows beyond their id.
/// </summary>
public class CouponTable : Table<CouponData>
{
}

public class CouponData : TableRow
{
    public CouponData(Dictionary<string, object> row) : base(row)
    {
    }
}
