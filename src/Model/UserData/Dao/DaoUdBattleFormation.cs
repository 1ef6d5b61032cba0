/*
 * Keeps an in-memory list of VoUdBattleFormation entries and finds them with linear first-match
 * scans, either by owner formation id or by formation id. SetOwnerHeroID writes a hero into a
 * 1-based slot of one formation, and ReleaseOwnerHero clears that hero from the slots of every
 * formation. The property and GetBattleFormationList both return the stored list itself, so a
 * caller that changes it changes this data.
 */
using System.Collections.Generic;
using Model.UserData.vo;

namespace Model.UserData.Dao {
    public class DaoUdBattleFormation : DaoUdBase {
        private List<VoUdBattleFormation> _listbattleformation;
        public DaoUdBattleFormation() {
            this._listbattleformation = new List<VoUdBattleFormation>();
        }

        public List<VoUdBattleFormation> Listbattleformation {
            get { return this._listbattleformation; }
        }

        public void AddBattleFormation(VoUdBattleFormation obj) {
            // A null argument is dropped silently, so this method never adds null to the list.
            if (obj == null) {
                return;
            }
            this._listbattleformation.Add(obj);
        }

        public List<VoUdBattleFormation> GetBattleFormationList() {
            return this._listbattleformation;
        }

        /// <summary>
        /// Returns the first match in insertion order, or null if none matches; the ids are doubles
        /// compared with ==, so later duplicates are never returned.
        /// </summary>
        public VoUdBattleFormation GetBattleFormation(double id) {
            foreach (VoUdBattleFormation data in _listbattleformation) {
                if (data.GetOwnerBattleFormationID() == id) {
                    return data;
                }
            }
            return null;
        }

        public VoUdBattleFormation GetBattleFormationToEBattleFormationID(int idx) {
            foreach (VoUdBattleFormation data in _listbattleformation) {
                if (data.GetEBattleFormationID() == idx) {
                    return data;
                }
            }
            return null;
        }

        public void SetOwnerHeroID(double ownerbattleformationid, double ownerheroid, int index) {
            VoUdBattleFormation data = this.GetBattleFormation(ownerbattleformationid);
            if (data == null) {
                return;
            }

            // The index argument is 1-based and is shifted to 0-based here: index 1 writes slot 0.
            // An unknown formation id is ignored.
            data.SetOwnerHeroID(index - 1, ownerheroid);
        }

        public void ReleaseOwnerHero(double ownerheroid) {
            foreach (VoUdBattleFormation data in Listbattleformation) {
                // Only slots 0 to 4 are checked. Every slot holding the hero id is set to 0, so a
                // hero placed in several slots or formations is cleared everywhere.
                for (int index = 0; index < 5; ++index) {
                    if (data.GetOwnerHeroID(index) == ownerheroid) {
                        data.SetOwnerHeroID(index, 0);
                    }
                }
            }
        }
    }
}
