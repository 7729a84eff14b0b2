/*
 * Declares building a complete FieldsMap from a MapModel, given the services and a parent
 * Transform.
 */
using System.Security.Cryptography;
using Rendania.Model;
using Rendania.Services;
using UnityEngine;

namespace Rendania.Services { 
  public interface ICampaignMapGenerator {

    FieldsMap<IField> GenerateCompleteMap(IServices services, MapModel model, Transform parent);
  }
}
