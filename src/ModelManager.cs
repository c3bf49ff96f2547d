/*
 * Creates each model lazily on its first request and ties every model to one shared dispatcher.
 * The listener and dispatch methods only forward to that dispatcher, so models and views see the
 * same events.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds one model per type, made and initialised on first use, and the event bus the models share.
/// </summary>
public class ModelManager
{
    public static ModelManager Instance { get; private set; } = new ModelManager();

    public KEventDispatcher<string> kDispatcher { get; } = new KEventDispatcher<string>();

    private Dictionary<Type, BaseModel> models = new Dictionary<Type, BaseModel>();

    public T GetModel<T>() where T : BaseModel
    {
        BaseModel model;
        // InitModel runs after the model is stored, so a model that asks for its own type during
        // init gets this instance, not a second one.
        if (!models.TryGetValue(typeof(T), out model))
        {
            // Activator.CreateInstance<T> needs a parameterless constructor on T, and throws at
            // runtime without one.
            model = Activator.CreateInstance<T>();
            models[typeof(T)] = model;
            model.InitModel(kDispatcher);
        }
        return (T)model;
    }

    public void AddModelListenner(string type, KEventDispatcher<string>.CallBack callBack)
    {
        kDispatcher.AddEventListener(type, callBack);
    }

    public void RemoveModelListener(string type, KEventDispatcher<string>.CallBack callBack)
    {
        kDispatcher.RemoveEventListener(type, callBack);
    }

    public void Dispach(string type, KEventArgs args)
    {
        kDispatcher.Dispach(type, args);
    }
}
