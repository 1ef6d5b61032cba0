using UnityEngine;

namespace Model.UserData.vo
{
}
