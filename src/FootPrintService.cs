/*
 * Tracks a set of EFootPrint flags. UpdateFootPrint ORs new flags in and uploads the whole set as
 * a decimal string. LoadData parses that string back, and HasFootPrint is true only if every
 * requested bit is set.
 */
using game;

public class FootPrintService : IFootPrintService
{
    private EFootPrint _footPrint;
    public EFootPrint FootPrint => _footPrint;

    public void UpdateFootPrint(EFootPrint newState)
    {
        _footPrint |= newState;
        UploadData();
    }

    public void UploadData()
    {
        var ul = (ulong)_footPrint;
        PlayFabMgr.Instance.UpdateUserDataValue("FootPrint", ul.ToString());
    }

    public void LoadData(string data)
    {
        _footPrint = (EFootPrint)ulong.Parse(data);
    }

    public bool HasFootPrint(EFootPrint state)
    {
        return (_footPrint & state) == state;
    }
}
