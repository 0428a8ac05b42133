/*
 * Three transition kinds with explicit values 0 to 2; Normal is the default value.
 */
namespace Zentenix.Scout
{
    public enum TransitionType
    {
        Normal  = 0,        ///<通常(スカウトで繰り返しスカウトする場合遷移が異なる)
        Special = 1,        ///<特殊(担当枠限定スカウト)
        Ticket  = 2,        ///<特殊(ピンポイントでは無く通常スカウト時に担当枠が出るパターン)
    }
}
