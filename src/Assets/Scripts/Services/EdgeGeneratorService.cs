/*
 * A thin wrapper that passes a field, and the connectable terrains registered for its type, to one
 * shared EdgeGenerator.
 */
using UnityEngine;

namespace Rendania.Services {
    public class EdgeGeneratorService : Service, IEdgeGeneratorService {

        private readonly EdgeGenerator generator;

        public EdgeGeneratorService()
        {
            generator = new EdgeGenerator();
        }

        public EdgeSprite GetFieldSprite(IField field)
        {
            return generator.GetFieldSprite(field, Controller.AssetsReferences.GetConnectableTerrains(field.Type));
        }

    }
}
