/*
 * Declares asynchronous post, get and query of IVerifiable class records. Each call reports
 * through a success callback or a failure callback carrying the Exception.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;

namespace Rendania.Services {
  public interface IDatabaseService : IService {
    void Post<T>(T toUpdate, Action onSuccess, Action<Exception> onFailure) where T : class, IVerifiable;

    void Get<T>(string id, Action<T> onSuccess, Action<Exception> onFailure) where T : class, IVerifiable;

    void Query<T>(string id, int limit, Action<List<T>> onScucess, Action<Exception> onFailure)
      where T : class, IVerifiable;
  }
}
