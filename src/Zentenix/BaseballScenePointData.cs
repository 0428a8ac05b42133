/*
 * Pairs an int type code with an int point value in a serializable record.
 */
namespace Zentenix
{
//////////////////////////////
// ポイントデータ
//////////////////////////////
[System.Serializable]
public class BaseballScenePointData
{
    public int m_type;
    public int m_point;

    public BaseballScenePointData( int type, int point )
    {
        m_type = type;
        m_point = point;
    }
}
}
