/*
 * Builds a playable hex map from a saved MapModel. It sizes the grid from the model, spawns one
 * field per cell and configures it from the model's field data, then links neighbours and places
 * the model's custom prefabs. Last, it hands each field its stored faction, so factions are set
 * only once every field exists.
 */
using UnityEngine;
using Rendania.Model;
using System;

namespace Rendania.Services {
    public class CampaignMapGenerator : MapGenerator, ICampaignMapGenerator {
        MapModel model;

        public FieldsMap<IField> GenerateCompleteMap(
                IServices services,
                MapModel model,
                Transform parent
        ) {
            // Both must be set before spawning, because SetupField reads the model and each
            // instance is parented under parent.
            this.model = model;
            this.parent = parent;

            GenerateGrid();
            GrantFields();
            return grid;
        }

        void GenerateGrid() {
            SetMapSize(model.width, model.height);
            CreateMap();
            CreateCustomElements();
        }

        void CreateMap() {
            grid = new FieldsMap<IField>(Height, Width);
            SpawnFields();
            SetupSurroundingFields();
        }

        protected void SetupSurroundingFields() {
            grid.fields.ForEach(SetSurroundingFields);
        }

        protected override void SetupField(IField field, int x, int y) {
            field.Setup(model.map.GetField(x, y));
        }

        void CreateCustomElements() {
            foreach (CustomElementModel element in model.customElements)
                SpawnCustomElement(element);
        }

        void SpawnCustomElement(CustomElementModel elementModel) {
            var instance = UnityEngine.Object.Instantiate(
                elementModel.prefab,
                parent
            );
            instance.transform.localPosition = elementModel.position;
            instance.transform.rotation = Quaternion.Euler(
                elementModel.rotation
            );
        }

        /// <summary>
        /// Pairs grid fields and model fields by list index, so the model's field list must follow
        /// the spawn order, column by column.
        /// </summary>
        void GrantFields() {
            for(int i = 0; i < model.map.fields.Count; i++) {
                grid
                    .fields[i]
                    .FactionMember.Faction = model.map.fields[i].faction;
            }
        }
    }
}
