/*
 * Holds one row of point product data in public fields: two product id strings, prices under
 * price_ko, price_ko_vat and price_en, point amounts, and up to three item grants, each written as
 * a type id, item id and count.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdPoint
    {
        public int idx;
        public String productId;
        public String t_productid;
        public int price_ko;
        public int price_ko_vat;
        public float price_en;
        public int point;
        public int bonuspoint;
        public int PointType;
        public int rate;
        public int Offering;
        public int HighOffering;
        public int EItemTypeID1;
        public int EItemID1;
        public int ItemCount1;
        public int EItemTypeID2;
        public int EItemID2;
        public int ItemCount2;
        public int EItemTypeID3;
        public int EItemID3;
        public int ItemCount3;
        public int VIPPoint;

        public VoGdPoint()
        {
            // Only PointType is set here; every other field keeps its type default (0, 0.0f or
            // null) until assigned.
            PointType = 0;
        }
    }
}
