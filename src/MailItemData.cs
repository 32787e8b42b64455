/*
 * A plain holder for one mail entry's type and display strings, which MailItem reads.
 */
using UnityEngine;

public class MailItemData
{
    public MailType type;
    public string name;
    public string info;
    public string time;
    public string icon;
}
