using UnityEngine;
using System.Xml.XPath;

//건설소 보유 배 정보
public class BuildingShipData
{
    public int receivecoin;	// 획득 코인
    public int shipcount;	// 최대 보유 선박 수
    public double addexp;	// 증가 경험치
    public int reducetime;	// 명예 조선소 시 감소 시간
    public int bigship;		// 대선박
    public int addcount;	// 추가 허용 수
    public int isocean;		// 대양 여부(0:연안, 1:대양)
}
