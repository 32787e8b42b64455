namespace HotUpdate.Play
{
/// <summary>
/// Situation type; EnemyStrike is 0 and is the default value.
/// </summary>
public enum ESituationType
{

    EnemyStrike  = 0,//敌袭
    Garrison     = 1, //驻守
    Attack       = 2, //进攻
}
}
